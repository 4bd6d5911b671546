using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DorneTra.Tests
{
    // Answers the modal dialogs that the code shows on this thread, as a user would, and keeps their captions.
    internal sealed class Dialogs : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };

        public List<string> Shown { get; } = new List<string>();

        public Dialogs(DialogResult answer = DialogResult.OK, Action<Form> before = null)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Shown.Add(form.Text);
                    before?.Invoke(form);
                    form.DialogResult = answer;
                    form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }
}
