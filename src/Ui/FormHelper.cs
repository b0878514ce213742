using System;
using System.Windows.Forms;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// Useful methods for working with forms and "pseudo-windows"
    /// </summary>
    public static class FormHelper
    {
        /// <summary>
        /// Shows form defined with parameter showFormFunc inside context of another process window
        /// on current thread. If it is not possible, shows form without parent wrapper.
        /// It is caller responsibility to call settings visible etc.
        /// </summary>
        /// <typeparam name="T">"Dialog type."</typeparam>
        /// <param name="processName">"Parent window process name."</param>
        /// <param name="windowTitle">"Parent window title."</param>
        /// <param name="showFormFunc">"Method to run to show dialog."</param>
        public static void Show<T>(string processName, string windowTitle, Func<IWin32Window, T> showFormFunc) where T : IDisposable
        {
            // The form returned by showFormFunc is disposed as soon as the function returns, so
            // the function has to show it modally and return only when the user has finished with
            // it.
            Show(processName, windowTitle, owner => { using (showFormFunc(owner)) { /* intentionally empty */ } });
        }

        public static void Show(string processName, string windowTitle, Action<IWin32Window> showForm)
        {
            NativeWindow parentWindow = null;
            try
            {
                // The null check below shows the lookup may give no window; showForm then receives
                // null, and WinForms treats a null owner as "no owner".
                parentWindow = WindowFindHelper.Find(processName, windowTitle);
                showForm(parentWindow);
            }
            finally
            {
                if (parentWindow != null)
                {
                    // Runs in finally so the wrapper is detached even if showForm throws;
                    // ReleaseHandle leaves the other process's window itself untouched.
                    parentWindow.ReleaseHandle();
                }
            }
        }
    }
}
