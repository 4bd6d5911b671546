using System;
using System.Windows.Forms;
using DorneTra.Shared.PowershellObjects;

namespace 틳
{
    // The booking settings of a room or equipment mailbox (Set-CalendarProcessing) and its place (Set-Place).
    public class RoomSettingsDialog : Form, ICustomFormActions
    {
        private readonly ExchangeMailbox mailbox;
        private readonly CalendarProcessing booking;
        private readonly PlaceSettings place;

        private CheckBox allowConflictsCheckBox;
        private CheckBox allowRecurringCheckBox;
        private CheckBox enforceCapacityCheckBox;
        private TextBox bookingWindowTextBox;
        private TextBox maximumDurationTextBox;
        private TextBox buildingTextBox;
        private TextBox floorTextBox;
        private TextBox capacityTextBox;

        public RoomSettingsDialog(UserCollection users)
        {
            InitializeComponent();
            UiHelper.SetDefaultBackColor(this);
            Text = users.GetCount() == 1 ? "Booking settings - " + users[0].FullName : "Booking settings - multiple users";
            mailbox = users.GetMailbox();
            booking = new CalendarProcessing(mailbox.BookingSettings);
            place = new PlaceSettings(mailbox.Place);

            allowConflictsCheckBox.DataBindings.Add("Checked", booking, "AllowConflicts", false, DataSourceUpdateMode.OnPropertyChanged);
            allowRecurringCheckBox.DataBindings.Add("Checked", booking, "AllowRecurringMeetings", false, DataSourceUpdateMode.OnPropertyChanged);
            enforceCapacityCheckBox.DataBindings.Add("Checked", booking, "EnforceCapacity", false, DataSourceUpdateMode.OnPropertyChanged);
            bookingWindowTextBox.DataBindings.Add("Text", booking, "BookingWindowInDaysText", false, DataSourceUpdateMode.OnPropertyChanged);
            maximumDurationTextBox.DataBindings.Add("Text", booking, "MaximumDurationInHoursText", false, DataSourceUpdateMode.OnPropertyChanged);
            buildingTextBox.DataBindings.Add("Text", place, "Building", false, DataSourceUpdateMode.OnPropertyChanged);
            floorTextBox.DataBindings.Add("Text", place, "FloorText", false, DataSourceUpdateMode.OnPropertyChanged);
            capacityTextBox.DataBindings.Add("Text", place, "CapacityText", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public void UpdateDataSource()
        {
            if (booking._CalendarProcessingModifiedProperties.Count > 0)
                mailbox.SetBookingSettings(booking);
            if (place.changedKeys.Count > 0)
                mailbox.SetPlace(place);
        }

        DialogResult ICustomFormActions.ShowCustomDialog()
        {
            return ShowDialog();
        }

        private static T Add<T>(Control parent, T control, string name, string text, int top) where T : Control
        {
            control.Name = name;
            control.Location = new System.Drawing.Point(control is CheckBox ? 12 : 190, top);
            control.Size = control is CheckBox ? new System.Drawing.Size(300, 17) : new System.Drawing.Size(120, 20);
            if (control is CheckBox)
                control.Text = text;
            else
                parent.Controls.Add(new Label { Text = text, Location = new System.Drawing.Point(12, top + 3), Size = new System.Drawing.Size(170, 13) });
            parent.Controls.Add(control);
            return control;
        }

        // The OK and Cancel buttons at the bottom right of a small fixed dialog of the given size.
        internal static void Frame(Form form, string name, int width, int height)
        {
            Button ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(width - 168, height - 35), Size = new System.Drawing.Size(75, 23) };
            Button cancel = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(width - 87, height - 35), Size = new System.Drawing.Size(75, 23) };
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new System.Drawing.Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = name;
            form.StartPosition = FormStartPosition.CenterParent;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.allowConflictsCheckBox = Add(this, new CheckBox(), "allowConflictsCheckBox", "Allow conflicting meetings", 12);
            this.allowRecurringCheckBox = Add(this, new CheckBox(), "allowRecurringCheckBox", "Allow recurring meetings", 35);
            this.enforceCapacityCheckBox = Add(this, new CheckBox(), "enforceCapacityCheckBox", "Reject meetings over the capacity", 58);
            this.bookingWindowTextBox = Add(this, new TextBox(), "bookingWindowTextBox", "Booking window (days):", 84);
            this.maximumDurationTextBox = Add(this, new TextBox(), "maximumDurationTextBox", "Maximum duration (hours):", 110);
            this.buildingTextBox = Add(this, new TextBox(), "buildingTextBox", "Building:", 146);
            this.floorTextBox = Add(this, new TextBox(), "floorTextBox", "Floor:", 172);
            this.capacityTextBox = Add(this, new TextBox(), "capacityTextBox", "Capacity:", 198);
            Frame(this, "BookingSettings", 322, 271);
            this.ResumeLayout(false);
        }
    }
}
