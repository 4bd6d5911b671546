using System.Linq;
using System.Windows.Forms;

namespace 틳
{
    /// <summary>
    /// Edits the custom attributes 1-15 of one or several objects.
    /// </summary>
    internal class CustomAttributesDialog : Form
    {
        private readonly TextBox[] textBoxes = new TextBox[15];

        public CustomAttributesDialog(string displayName, bool single)
        {
            Text = single ? "Custom Attributes - " + displayName : "Custom Attributes - Multiple Objects";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            if (!single)
            {
                table.Controls.Add(new Label { Text = "Values shared by all selected objects are shown. A value you change is set on all of them.", AutoSize = true, MaximumSize = new System.Drawing.Size(360, 0) });
                table.SetColumnSpan(table.Controls[0], 2);
            }
            for (int i = 0; i < textBoxes.Length; i++)
            {
                table.Controls.Add(new Label { Text = "Custom attribute " + (i + 1) + ":", AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(textBoxes[i] = new TextBox { Name = "textBoxCustomAttribute" + (i + 1), Width = 240 });
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            table.Controls.Add(buttons);
            table.SetColumnSpan(buttons, 2);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;
            UiHelper.SetDefaultBackColor(this);
        }

        internal void SetCustomAttributes(string[] values)
        {
            for (int i = 0; i < textBoxes.Length; i++)
            {
                textBoxes[i].Text = values[i] ?? string.Empty;
            }
        }

        internal string[] GetCustomAttributes()
        {
            return textBoxes.Select(t => t.Text.Trim()).ToArray();
        }
    }
}
