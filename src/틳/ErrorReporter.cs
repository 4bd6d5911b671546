using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace 틳
{
    #region class ErrorReporter
    // The snap-in's one error reporter and log: every message is logged; unless silent it is also shown.
    public static class ErrorReporter
    {
        private static readonly object logLock = new object();

        // The thread of the program's windows, taken when a property sheet adds its pages.
        internal static SynchronizationContext WindowThread;

        public static void Report(Exception e, bool silent)
        {
            ErrorReporter.Report(e?.InnerException?.Message ?? e?.Message, silent);
        }

        public static void Report(string message, bool silent)
        {
            ErrorReporter.LogMessage(message);
            if (!silent)
            {
                // Shown on the thread of the program's windows: GDI+ under Mono draws text on one thread at a time.
                Action show = () => MessageBox.Show(message, "Office 365", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                if (window != null && window.InvokeRequired)
                {
                    window.BeginInvoke(show);
                }
                else if (window == null && WindowThread != null && WindowThread != SynchronizationContext.Current)
                {
                    WindowThread.Post(state => show(), null);
                }
                else
                {
                    show();
                }
            }
        }

        public static void LogMessage(string message)
        {
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pririza");
                Directory.CreateDirectory(folder);
                lock (logLock)
                {
                    File.AppendAllText(Path.Combine(folder, "DorneTra.log"), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion

    #region class UiHelper
    // The pages' shared look and input checks.
    public static class UiHelper
    {
        public static void SetDefaultBackColor(Control control)
        {
            control.BackColor = SystemColors.Window;
        }

        public static bool CheckForValidInt(string value, int maximum, int minimum, bool silent)
        {
            if (int.TryParse(value, out int number) && number >= minimum && number <= maximum)
            {
                return true;
            }
            ErrorReporter.Report(string.Format("Enter a whole number from {0} to {1}.", minimum, maximum), silent);
            return false;
        }
    }
    #endregion
}
