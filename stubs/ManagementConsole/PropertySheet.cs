// Stand-in for MMC itself (Windows only): the property-sheet window that MMC opens for the objects that
// the primary snap-in (Active Directory Users and Computers) selected. It hands the extension the data of
// the clipboard formats that the extension asked for, shows its pages as tabs with OK, Cancel and Apply,
// and drives their life cycle as MMC does: OnInitialize when a tab is first shown, OnKillActive and
// OnSetActive on tab changes, Apply enabled while a page is dirty, OnApply, OnOK, then OnShutdown.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.Advanced
{
    public class PropertySheet : Form
    {
        private readonly PropertySheetExtension extension;
        private readonly PropertyPageCollection pages = new PropertyPageCollection();
        private readonly HashSet<PropertyPage> initialized = new HashSet<PropertyPage>();
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private PropertyPage active;
        private bool shutDown;

        public Button OKButton { get; } = new Button { Text = "OK" };
        public Button CancelButtonOfSheet { get; } = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        public Button ApplyButton { get; } = new Button { Text = "Apply", Enabled = false };

        public IReadOnlyList<PropertyPage> Pages => pages;

        public TabControl Tabs => tabs;

        // data: the bytes of each clipboard format that the primary snap-in offers for the selection.
        public PropertySheet(string title, PropertySheetExtension extension, IDictionary<string, byte[]> data)
        {
            this.extension = extension;
            Text = title;
            ClientSize = new Size(440, 520);
            StartPosition = FormStartPosition.CenterScreen;

            foreach (SharedDataItem item in extension.SharedData.Items)
            {
                if (data.TryGetValue(item.ClipboardFormatId, out byte[] bytes))
                    item.SetData(bytes);
            }
            extension.AddPropertyPages(pages);

            foreach (PropertyPage page in pages)
            {
                var tab = new TabPage(page.Title);
                if (page.Control != null)
                    tab.Controls.Add(page.Control);
                tabs.TabPages.Add(tab);
                page.DirtyChanged += (s, e) => ApplyButton.Enabled = pages.Any(p => p.Dirty);
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.AddRange(new Control[] { ApplyButton, CancelButtonOfSheet, OKButton });
            Controls.Add(tabs);
            Controls.Add(buttons);
            CancelButton = CancelButtonOfSheet;

            OKButton.Click += (s, e) => ClickOK();
            ApplyButton.Click += (s, e) => ClickApply();
            CancelButtonOfSheet.Click += (s, e) => Close();
            tabs.Selecting += (s, e) => e.Cancel = active != null && !active.KillActive();
            tabs.Selected += (s, e) => Activate(e.TabPageIndex);
            Shown += (s, e) => Activate(tabs.SelectedIndex);
            FormClosed += (s, e) => Shutdown();
        }

        // Opens the sheet of the extension that the snap-in assembly registers for the node type.
        public static PropertySheet Open(System.Reflection.Assembly snapIn, Guid nodeType, string title, IDictionary<string, byte[]> data)
        {
            Type extension = snapIn.GetTypes().First(t => typeof(PropertySheetExtension).IsAssignableFrom(t)
                && t.GetCustomAttributes(typeof(ExtendsNodeTypeAttribute), false).Cast<ExtendsNodeTypeAttribute>().Any(a => a.NodeType == nodeType));
            return new PropertySheet(title, (PropertySheetExtension)Activator.CreateInstance(extension), data);
        }

        private void Activate(int index)
        {
            if (index < 0 || index >= pages.Count)
                return;
            active = pages[index];
            if (initialized.Add(active))
                active.Initialize();
            active.SetActive();
        }

        public bool ClickApply()
        {
            if (active != null && !active.KillActive())
                return false;
            bool applied = initialized.All(page => page.Apply());
            ApplyButton.Enabled = pages.Any(p => p.Dirty);
            return applied;
        }

        public bool ClickOK()
        {
            if (active != null && !active.KillActive())
                return false;
            if (!initialized.All(page => page.OK()))
                return false;
            DialogResult = DialogResult.OK;
            Close();
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            Shutdown();
            base.Dispose(disposing);
        }

        private void Shutdown()
        {
            if (shutDown)
                return;
            shutDown = true;
            foreach (PropertyPage page in pages)
                page.Destroyed = true;
            extension.Shutdown();
        }
    }
}
