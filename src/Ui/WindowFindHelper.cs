using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Enterprise.Common.Ui
{
    public static class WindowFindHelper
    {
        /// <summary>
        /// A <see cref="NativeWindow"/> on the main window of a running process with the given name and window title, or null.
        /// The caller releases its handle.
        /// </summary>
        public static NativeWindow Find(string processName, string windowTitle)
        {
            var processes = Process.GetProcessesByName(processName);
            // Only the first process whose main window title matches exactly is used; processes
            // without a main window give IntPtr.Zero and are skipped.
            var windowHandle = processes
                .Select(process => process.MainWindowTitle == windowTitle ? process.MainWindowHandle : IntPtr.Zero)
                .FirstOrDefault(handle => handle != IntPtr.Zero);
            // Every process object is disposed, matched or not; the returned window keeps only the
            // raw handle.
            foreach (var process in processes)
            {
                process.Dispose();
            }

            if (windowHandle == IntPtr.Zero)
            {
                return null;
            }

            var window = new NativeWindow();
            window.AssignHandle(windowHandle);
            return window;
        }
    }
}
