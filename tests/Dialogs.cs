using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Pririza.DorneTra.Properties;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("DorneTra.Tests.UiTestFramework", "DorneTra.Tests")]

namespace DorneTra.Tests
{
    // Starts the test process's one UI thread before any test runs.
    public sealed class UiTestFramework : XunitTestFramework
    {
        public UiTestFramework(IMessageSink messageSink) : base(messageSink) => Ui.Start();
    }

    // WinForms under Mono answers the awaits of every form on the one thread that first ran a message loop:
    // the tests' forms and controls live on one thread whose message loop runs all along.
    internal static class Ui
    {
        private static readonly Control host = StartThread();

        private static Control StartThread()
        {
            Control control = null;
            using (var ready = new ManualResetEventSlim())
            {
                var thread = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    틳.ErrorReporter.WindowThread = SynchronizationContext.Current; // as a property sheet takes it: messages are shown here
                    control = new Control();
                    control.CreateControl();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true, Name = "UI" };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.Wait();
            }
            return control;
        }

        public static void Start() => host.GetType();

        public static void Run(Action work) => Run<object>(() => { work(); return null; });

        // Runs the work on the UI thread and waits for it; what it throws is thrown here.
        public static T Run<T>(Func<T> work)
        {
            if (!host.InvokeRequired)
                return work();
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                host.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        result = work();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                }));
                done.Wait();
            }
            error?.Throw();
            return result;
        }

        // Checks the condition on the UI thread until it holds, for at most the given seconds.
        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(20))
            {
                if (Run(condition))
                    return true;
            }
            return false;
        }

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        // The objects that load again when the signed-in account's tokens change.
        public static object[] TokenFollowers() => ((Delegate)typeof(Settings).GetField("TokenChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(Settings.Default))?.GetInvocationList().Select(d => d.Target).ToArray() ?? new object[0];
    }

    // The DSOBJECTNAMES data that Active Directory Users and Computers hands a property sheet for the objects of
    // the seed directory's Contoso OU selected by their names.
    internal static class DsObjectNames
    {
        public static SharedDataItem Of(params string[] names)
        {
            var data = new List<byte>(new byte[16]);
            data.AddRange(BitConverter.GetBytes((uint)names.Length));
            var text = new List<byte>();
            foreach (string name in names)
            {
                data.AddRange(BitConverter.GetBytes(0u));
                data.AddRange(BitConverter.GetBytes(0u));
                data.AddRange(BitConverter.GetBytes((uint)(20 + 16 * names.Length + text.Count)));
                data.AddRange(BitConverter.GetBytes(0u));
                text.AddRange(Encoding.Unicode.GetBytes("LDAP://dc01.contoso.com/CN=" + name + ",OU=Contoso,DC=contoso,DC=com\0"));
            }
            data.AddRange(text);
            var item = new SharedDataItem("DSOBJECTNAMES");
            item.SetData(data.ToArray());
            return item;
        }
    }

    // Keeps the named settings as a test finds them, and puts them back, also in the saved user settings, when disposed.
    internal sealed class SavedSettings : IDisposable
    {
        private readonly Dictionary<string, object> values;

        public SavedSettings(params string[] names) => values = names.ToDictionary(name => name, name => Settings.Default[name]);

        public void Dispose()
        {
            foreach (KeyValuePair<string, object> value in values)
                Settings.Default[value.Key] = value.Value;
            Settings.Default.Save();
        }
    }

    // Answers the modal dialogs that the code shows on any thread, as a user would, and keeps their captions.
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Threading.Timer timer;
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private ExceptionDispatchInfo error;

        public List<string> Shown { get; } = new List<string>();

        public Dialogs(DialogResult answer = DialogResult.OK, Action<Form> before = null)
        {
            // The error reporter shows its message through the first open form: hidden forms that earlier tests
            // left on the UI thread would make it show the message later, in another test.
            Ui.Run(() =>
            {
                foreach (Form left in Application.OpenForms.Cast<Form>().Where(f => !f.Visible && !f.InvokeRequired).ToList())
                    left.Dispose();
            });
            timer = new System.Threading.Timer(_ =>
            {
                Form[] forms;
                try
                {
                    forms = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray();
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                foreach (Form form in forms)
                {
                    lock (answered)
                    {
                        if (!answered.Add(form))
                            continue;
                    }
                    try
                    {
                        form.BeginInvoke((Action)(() => Answer(form, answer, before)));
                    }
                    catch (Exception)
                    {
                        lock (answered)
                            answered.Remove(form);
                    }
                }
            }, null, 100, 100);
        }

        // On the form's own thread; an assertion that fails here fails the test when the dialogs are disposed.
        private void Answer(Form form, DialogResult answer, Action<Form> before)
        {
            lock (Shown)
                Shown.Add(form.Text);
            try
            {
                before?.Invoke(form);
            }
            catch (Exception e)
            {
                error = error ?? ExceptionDispatchInfo.Capture(e);
            }
            form.DialogResult = answer;
            form.Close();
        }

        public void Dispose()
        {
            // The messages that background work posted to the UI thread are shown there and answered first.
            Ui.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
            using (var disposed = new ManualResetEvent(false))
            {
                timer.Dispose(disposed);
                disposed.WaitOne();
            }
            error?.Throw();
        }
    }
}
