/*
 * Tests components that read the machine and process environment: the UAC registry flag, the
 * host's DNS name, the current Windows login, a sleeper, a form helper that looks for an owner
 * window, and a job executer that posts to a synchronization context. Most tests compare the
 * result with the same value read straight from the platform API.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Enterprise.Common.ExecutionContext;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Common.Utilities;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Common.Tests.Core
{
    public class EnvironmentTests
    {
        [Fact]
        public void UacEnvironment_ReadsEnableLuaFromTheRegistry()
        {
            // On Mono the registry is emulated in the folder named by MONO_REGISTRY_PATH. Pointing
            // it at a temp folder lets the test write HKEY_LOCAL_MACHINE values, and a value that
            // is already set is left alone.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "ec-tests-registry"));
            }
            const string keyName = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Policies\System";
            var uac = new UacEnvironment();

            // The same UacEnvironment instance sees each new registry value, so IsUacEnabled is
            // read again on each access rather than cached.
            Registry.SetValue(keyName, "EnableLUA", 1);
            Assert.True(uac.IsUacEnabled);

            Registry.SetValue(keyName, "EnableLUA", 0);
            Assert.False(uac.IsUacEnabled);
        }

        [Fact]
        public void ServerNameProvider_GivesTheHostsDnsName()
        {
            Assert.Equal(Dns.GetHostEntry(Dns.GetHostName()).HostName, ServerNameProvider.ServerName);
        }

        [Fact]
        public void UserLoginExtractor_GivesTheCurrentLoginAndNoWcfLoginOutsideACall()
        {
            Assert.Equal(System.Security.Principal.WindowsIdentity.GetCurrent().Name, UserLoginExtractor.GetCurrentWindowsIdentityLogin());
            // Outside a WCF call there is no caller, and an empty string is returned.
            Assert.Equal(string.Empty, UserLoginExtractor.GetWcfUserLogin());
        }

        [Fact]
        public void Sleeper_Sleeps()
        {
            var stopwatch = Stopwatch.StartNew();
            new Sleeper().Sleep(TimeSpan.FromMilliseconds(50));
            // The bound is 45 ms rather than 50 to leave room for timer resolution.
            Assert.True(stopwatch.ElapsedMilliseconds >= 45);
        }

        [Fact]
        public void FormHelper_ShowsTheFormWithoutParentWhenNoWindowIsFound()
        {
            // It starts non-null, so the Null assertion proves the callback was handed a null
            // owner.
            IWin32Window receivedOwner = new NativeWindow();
            Form shownForm = null;

            FormHelper.Show(Process.GetCurrentProcess().ProcessName, "no such window", owner =>
            {
                receivedOwner = owner;
                shownForm = new Form { ShowInTaskbar = false };
                // The form closes itself once shown, which ends ShowDialog. Disposing it is left
                // to FormHelper, and the IsDisposed assertion checks that.
                shownForm.Shown += (sender, args) => shownForm.Close();
                shownForm.ShowDialog(owner);
                return shownForm;
            });

            Assert.Null(receivedOwner);
            Assert.True(shownForm.IsDisposed);
        }

        [Fact]
        public void JobExecuterWithSynchronizationContext_PostsJobsToTheContext()
        {
            var context = new QueueSynchronizationContext();
            var ran = false;
            using (var executer = new JobExecuterWithSynchronizationContext(context))
            {
                executer.Add(new Job(() => ran = true));
            }
            // Disposing the executer did not run the job: it was only posted to the context, and
            // it runs when the test takes it off the queue.
            Assert.False(ran);
            context.Posted.Dequeue()();
            Assert.True(ran);
        }

        private sealed class QueueSynchronizationContext : ISynchronizationContext
        {
            public readonly Queue<Action> Posted = new Queue<Action>();
            public void Post(Action action) => Posted.Enqueue(action);
        }
    }
}
