// Stand-in for Microsoft.ManagementConsole.PropertyPage of the MMC 3.0 SDK (Windows only): a tab of a
// property sheet, whose life cycle the sheet drives (see Advanced.PropertySheet).
using System;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    public abstract class PropertyPage
    {
        private bool dirty;

        public string Title { get; set; }

        public Control Control { get; set; }

        // Set by the page when its data changed; the sheet enables Apply while a page is dirty.
        public bool Dirty
        {
            get { return dirty; }
            set
            {
                dirty = value;
                DirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // True once the sheet has closed.
        public bool Destroyed { get; internal set; }

        internal event EventHandler DirtyChanged;

        protected virtual void OnInitialize() { }

        protected virtual void OnSetActive() { }

        protected virtual bool OnKillActive() { return true; }

        protected virtual bool OnApply() { return true; }

        protected virtual bool OnOK() { return OnApply(); }

        internal void Initialize() => OnInitialize();
        internal void SetActive() => OnSetActive();
        internal bool KillActive() => OnKillActive();
        internal bool Apply() => OnApply();
        internal bool OK() => OnOK();
    }
}
