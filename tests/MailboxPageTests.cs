using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorneTra.Stubs.Cloud;
using Microsoft.ManagementConsole;
using Pririza.DorneTra.Directory;
using Pririza.DorneTra.Forms;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The user's mailbox tab and its dialogs, bound to the user selection as the property page binds it (behind the
    // licence check), over a temporary copy of the seed directory and the Microsoft 365 stand-in.
    [Collection("Settings")]
    public class MailboxPageTests : IDisposable
    {
        private const string OU = ",OU=Contoso,DC=contoso,DC=com";
        private readonly string directory = Path.GetTempFileName();
        private readonly string seed = Path.GetTempFileName();
        private readonly string savedGraph = Settings.Default.GraphEndpoint;
        private readonly string savedExchange = Settings.Default.ExchangeEndpoint;
        private readonly string savedSync = Settings.Default.AutoUpdateProxyAddresses;
        private readonly CloudServer cloud;
        private readonly Form host = new Form();
        private UserCollection users;

        public MailboxPageTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.json"), directory, true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            DirectoryStore.FilePath = directory;
            DirectoryStore.CurrentAccount = "admin";
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.CloudVersion = "standard";
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
            Settings.Default.AutoUpdateProxyAddresses = "Never";
            Task.Run(async () => { await TokenProvider.Default.GetGraphToken(true); await TokenProvider.Default.GetExoToken(true); }).Wait();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        }

        public void Dispose()
        {
            using (new Dialogs())
            {
                users?.Release();
            }
            // The dialogs a test showed close with the page, as when the property sheet closes: left open, they would
            // take the error messages of later tests.
            foreach (Form shown in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
                shown.Dispose();
            host.Dispose();
            cloud.Dispose();
            Settings.Default.GraphEndpoint = savedGraph;
            Settings.Default.ExchangeEndpoint = savedExchange;
            Settings.Default.AutoUpdateProxyAddresses = savedSync;
            File.Delete(directory);
            File.Delete(seed);
        }

        // The selection as Active Directory Users and Computers hands it over (DSOBJECTNAMES), once its mailboxes are loaded.
        private UserCollection Select(params string[] names)
        {
            SharedDataItem item = DsObjectNames.Of(names);
            users = new UserCollection(new 틳.DsObjectNames(item));
            for (int i = 0; i < names.Length; i++)
            {
                RecipientProfile user = users[i];
                Assert.True(SpinWait.SpinUntil(() => user.Licenses.IsLoaded && user.Mailbox.IsLoaded, 20000));
            }
            Thread.Sleep(300);
            return users;
        }

        // The tab as the property page sets it up.
        private MailboxPage Bind(params string[] names)
        {
            MailboxPage page = new MailboxPage { Dock = DockStyle.Fill };
            host.Controls.Add(page);
            host.Show();
            page.Users = Select(names);
            page.DataBind();
            Application.DoEvents();
            return page;
        }

        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        private static void Call(object owner, string method) =>
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, EventArgs.Empty });

        // Commits as the property sheet's OK does, answering any message the commit shows.
        private void Commit()
        {
            Task commit = Task.Run(() => users.CommitChanges(false));
            using (var dialogs = new Dialogs())
            {
                while (!commit.IsCompleted)
                    Application.DoEvents();
                Assert.Empty(dialogs.Shown);
            }
        }

        private static PSObject Mailbox(string upn) => ExchangeOnline.GetMailboxAsync(upn).Result;

        private static object Read(string cn, string attribute) =>
            new DirectoryEntry("LDAP://dc01.contoso.com/CN=" + cn + OU).Properties[attribute].Value;

        [Fact]
        public void ShowsTheMailboxAndItsButtons()
        {
            MailboxPage page = Bind("Adele Vance");
            Assert.Equal("adele@contoso.com", Field<Label>(page, "userPrincipalNameValueLabel").Text);
            Assert.Equal("adele", Field<TextBox>(page, "emailTextBox").Text);
            Assert.Equal("UserMailbox", Field<ComboBox>(page, "typeComboBox").SelectedValue);
            Assert.False(Field<Button>(page, "applyTypeButton").Visible);
            Assert.True(Field<Button>(page, "changeTypeButton").Visible);
            foreach (string button in new[] { "viewMailboxSettingsButton", "viewMaxRecipientsPerMessageButton", "toggleHideFromAddressListsButton", "viewAutoExpandMailboxButton", "toggleEnableArchiveButton" })
                Assert.True(Field<Button>(page, button).Enabled, button);
            Assert.False(Field<Button>(page, "viewMoveMailboxButton").Enabled);
        }

        [Fact]
        public void SeveralUsersShowNoSingleAddress()
        {
            MailboxPage page = Bind("Adele Vance", "Alex Wilber");
            Assert.Equal("(multiple users selected)", Field<Label>(page, "userPrincipalNameValueLabel").Text);
            Assert.False(Field<TextBox>(page, "emailTextBox").Enabled);
        }

        [Fact]
        public void ForwardingAndAutomaticRepliesRefuseBadValues()
        {
            Select("Adele Vance");
            var dialog = new MailboxDialogs.ForwardingAndAutoReplyDialog(users);
            dialog.Show();
            Field<CheckBox>(dialog, "forwardingCheckBox").Checked = true;
            Field<TextBox>(dialog, "forwardingAddressTextBox").Text = "not an address";
            Field<CheckBox>(dialog, "autoReplyEnabledCheckBox").Checked = true;
            Field<CheckBox>(dialog, "scheduledCheckBox").Checked = true;
            var texts = new List<string>();
            using (var dialogs = new Dialogs(DialogResult.OK, f => texts.Add(f.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Length > 20))))
            {
                Call(dialog, "OnOkClick");
                Field<TextBox>(dialog, "forwardingAddressTextBox").Text = "alex@contoso.com";
                Call(dialog, "OnOkClick");
                Field<TextBox>(dialog, "internalMessageTextBox").Text = "Away";
                Field<TextBox>(dialog, "externalMessageTextBox").Text = "Away";
                Field<DateTimePicker>(dialog, "endDatePicker").Value = DateTime.Today.AddDays(-1);
                Call(dialog, "OnOkClick");
                Assert.Equal(new[] { "Forwarding", "Automatic replies", "Automatic replies" }, dialogs.Shown);
            }
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
        }

        [Fact]
        public void ForwardingAndAutomaticRepliesReachExchange()
        {
            Select("Adele Vance");
            var dialog = new MailboxDialogs.ForwardingAndAutoReplyDialog(users);
            dialog.Show();
            Field<CheckBox>(dialog, "forwardingCheckBox").Checked = true;
            Field<TextBox>(dialog, "forwardingAddressTextBox").Text = "alex@contoso.com";
            Field<CheckBox>(dialog, "keepCopyCheckBox").Checked = true;
            Field<CheckBox>(dialog, "autoReplyEnabledCheckBox").Checked = true;
            Field<TextBox>(dialog, "internalMessageTextBox").Text = "I am away.";
            Field<TextBox>(dialog, "externalMessageTextBox").Text = "Away.";
            Call(dialog, "OnOkClick");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            ((ICustomFormActions)dialog).UpdateDataSource();
            Commit();
            PSObject mailbox = Mailbox("adele@contoso.com");
            Assert.Equal("smtp:alex@contoso.com", mailbox.Members["ForwardingSmtpAddress"].Value);
            Assert.Equal(true, mailbox.Members["DeliverToMailboxAndForward"].Value);
            PSObject replies = ExchangeOnline.GetAutoReplyConfigurationAsync(mailbox.Members["ExternalDirectoryObjectId"].Value.ToString()).Result;
            Assert.Equal("Enabled", replies.Members["AutoReplyState"].Value);
            Assert.Contains("I am away.", (string)replies.Members["InternalMessage"].Value);
        }

        [Fact]
        public void DelegatesAreAddedAndRemoved()
        {
            Select("Adele Vance");
            var dialog = new MailboxDialogs.MailboxDelegatesDialog(users);
            Assert.Equal(new[] { "alex@contoso.com" }, Field<RecipientListEditor>(dialog, "fullAccessSelector").Members.Select(m => m.PrimarySmtpAddress));
            Field<RecipientListEditor>(dialog, "fullAccessSelector").Members = new[] { new DelegateRecipient("admin@contoso.com") };
            Field<RecipientListEditor>(dialog, "sendOnBehalfSelector").Members = new[] { new DelegateRecipient("alex@contoso.com") };
            Field<RecipientListEditor>(dialog, "sendAsSelector").Members = new DelegateRecipient[0];
            ((ICustomFormActions)dialog).UpdateDataSource();
            Commit();
            string id = (string)Mailbox("adele@contoso.com").Members["ExternalDirectoryObjectId"].Value;
            Assert.Equal(new[] { "NT AUTHORITY\\SELF", "admin@contoso.com" }, ExchangeOnline.GetMailboxPermissionsAsync(id).Result.Select(p => p.Members["User"].Value.ToString()));
            Assert.Equal(new[] { "NT AUTHORITY\\SELF" }, ExchangeOnline.GetRecipientPermissionsAsync(id).Result.Select(p => p.Members["Trustee"].Value.ToString()));
            Assert.Contains("alex", ((System.Collections.IList)((PSObject)Mailbox("adele@contoso.com").Members["GrantSendOnBehalfTo"].Value).BaseObject).Cast<object>().Select(o => o.ToString()));
        }

        [Fact]
        public void FullAccessInEachMailboxOnItsOwnIsKeptBeforeTheListIsEdited()
        {
            Select("Adele Vance");
            var dialog = new MailboxDialogs.MailboxDelegatesDialog(users);
            Field<CheckBox>(dialog, "individualFullAccessCheckBox").Checked = true;
            ((ICustomFormActions)dialog).UpdateDataSource();
            Assert.True(Field<CheckBox>(new MailboxDialogs.MailboxDelegatesDialog(users), "individualFullAccessCheckBox").Checked);
        }

        [Fact]
        public void ArchiveIsDisabledAfterTheQuestionAndEnabled()
        {
            Select("Adele Vance");
            var dialog = new FormSetMsoUserPasswordPopup(users);
            CheckBox archive = Field<CheckBox>(dialog, "checkBoxPasswordSync");
            Assert.True(archive.Checked);
            archive.Checked = false;
            using (var dialogs = new Dialogs(DialogResult.Yes))
            {
                ((ICustomFormActions)dialog).UpdateDataSource();
                Assert.Equal(new[] { "Online archive" }, dialogs.Shown);
            }
            Commit();
            Assert.Null(Read("Adele Vance", "msExchArchiveGUID"));
            Assert.Null(Read("Adele Vance", "msExchArchiveName"));

            users.Release();
            Select("Alex Wilber");
            dialog = new FormSetMsoUserPasswordPopup(users);
            Field<CheckBox>(dialog, "checkBoxPasswordSync").Checked = true;
            ((ICustomFormActions)dialog).UpdateDataSource();
            Commit();
            Assert.Equal(16, ((byte[])Read("Alex Wilber", "msExchArchiveGUID")).Length);
            Assert.Equal("In-Place Archive - Alex Wilber", Read("Alex Wilber", "msExchArchiveName"));
        }

        [Fact]
        public void QuotasReachExchange()
        {
            Select("Adele Vance");
            var dialog = new global::DorneTra.MailboxPermissionProperties(users);
            Field<RadioButton>(dialog, "radioWeek").Checked = true;
            // Each size is typed into the box under its label.
            foreach (var typed in new[] { ("lblMax", "40"), ("lblSend", "45"), ("lblReceive", "50") })
                Field<GroupBox>(dialog, "grpPeriod").Controls.OfType<TextBox>().OrderBy(b => Math.Abs(b.Left - Field<Label>(dialog, typed.Item1).Left)).First().Text = typed.Item2;
            ((ICustomFormActions)dialog).UpdateDataSource();
            Commit();
            PSObject mailbox = Mailbox("adele@contoso.com");
            Assert.Equal(false, mailbox.Members["UseDatabaseQuotaDefaults"].Value);
            Assert.Equal(new[] { 40L, 45L, 50L }.Select(g => (g * 1073741824).ToString()), new[] { "IssueWarningQuota", "ProhibitSendQuota", "ProhibitSendReceiveQuota" }.Select(q => mailbox.Members[q].Value.ToString()));
        }

        [Fact]
        public void CalendarPermissionsKeepDefaultAndAnonymous()
        {
            Select("Adele Vance");
            var dialog = new global::DorneTra.CalendarPermissionProperties(users);
            dialog.Show();
            DataGridView grid = Field<DataGridView>(dialog, "dataGridView1");
            Assert.Equal(3, grid.Rows.Count);
            ((System.Collections.IList)grid.DataSource).RemoveAt(2);
            ((ICustomFormActions)dialog).UpdateDataSource();
            Commit();
            string id = (string)Mailbox("adele@contoso.com").Members["ExternalDirectoryObjectId"].Value;
            string[] left = ExchangeOnline.GetMailboxFolderPermissionsAsync(id + ":\\Calendar").Result.Select(p => ((PSObject)p.Members["User"].Value).Members["DisplayName"].Value.ToString()).ToArray();
            Assert.Equal(new[] { "Default", "Anonymous" }, left);
        }

        [Fact]
        public void MailboxTypeChanges()
        {
            MailboxPage page = Bind("Alex Wilber");
            foreach (string type in new[] { "SharedMailbox", "RoomMailbox" })
            {
                var dialog = new MailboxDialogs.MailboxTypeDialog(users);
                Field<ComboBox>(dialog, "typeComboBox").SelectedValue = type;
                ((ICustomFormActions)dialog).UpdateDataSource();
                Commit();
                Assert.Equal(type, Mailbox("alex@contoso.com").Members["RecipientTypeDetails"].Value);
            }
            // The mailbox is read again (the page's type and Booking... follow it) and the directory has a room's type (2 << 32).
            Application.DoEvents();
            Assert.Equal("RoomMailbox", Field<ComboBox>(page, "typeComboBox").SelectedValue);
            Assert.True(Field<Button>(page, "viewMoveMailboxButton").Enabled);
            Assert.Equal("RoomMailbox", Field<ComboBox>(new MailboxDialogs.MailboxTypeDialog(users), "typeComboBox").SelectedValue);
            Assert.Equal(2, ((DorneTraSnapIn.IADsLargeInteger)Read("Alex Wilber", "msExchRecipientTypeDetails")).HighPart);
        }

        // A user without a cloud user: the user mailbox needs an Exchange Online licence that the user lacks.
        [Fact]
        public void CreatesAUserMailboxAfterTheLicenceWarning()
        {
            MailboxPage page = Bind("Lynne Robbins");
            ComboBox type = Field<ComboBox>(page, "typeComboBox");
            Assert.True(Field<Button>(page, "applyTypeButton").Visible);
            using (var dialogs = new Dialogs())
            {
                type.SelectedValue = "SharedMailbox";
                type.SelectedValue = "UserMailbox";
                Assert.Equal(new[] { "Mailbox" }, dialogs.Shown);
            }
            Call(page, "ApplyTypeButton_Click");
            // Asked before the mailbox exists, Exchange Online would answer with an error message.
            Assert.True(SpinWait.SpinUntil(() => users[0].IsSynchronized, 20000));
            Assert.Equal("UserMailbox", Mailbox("lynne@contoso.com").Members["RecipientTypeDetails"].Value);
        }

        [Fact]
        public void AUserMailboxIsCreatedInTheRegionOfCustomAttributeFifteen()
        {
            DirectoryEntry lynne = new DirectoryEntry("LDAP://dc01.contoso.com/CN=Lynne Robbins" + OU);
            lynne.Properties["c"].Value = "DK";
            lynne.Properties["extensionAttribute15"].Value = "EUR";
            lynne.CommitChanges();
            Select("Lynne Robbins").CreateMailboxes("User");
            Assert.True(SpinWait.SpinUntil(() => users[0].IsSynchronized, 20000));
            Assert.Equal("EUR", Mailbox("lynne@contoso.com").Members["MailboxRegion"].Value);
        }

        [Fact]
        public void CreatesASharedMailboxWithItsDirectoryAttributes()
        {
            Select("Lynne Robbins");
            users.GetMailbox().RecipientTypeDetails = "SharedMailbox"; // as the page's type box sets it
            users.CreateMailboxes();
            Assert.True(SpinWait.SpinUntil(() => Equals(Read("Lynne Robbins", "mailNickname"), "lynne"), 20000));
            // 34359738368 = 8 << 32: a remote shared mailbox.
            Assert.Equal(8, ((DorneTraSnapIn.IADsLargeInteger)Read("Lynne Robbins", "msExchRecipientTypeDetails")).HighPart);
            Assert.Equal("SharedMailbox", Mailbox("lynne@contoso.com").Members["RecipientTypeDetails"].Value);
        }

        [Fact]
        public void RoomBookingSettingsReachExchange()
        {
            MailboxPage page = Bind("Conference Room 101");
            Assert.True(Field<Button>(page, "viewMoveMailboxButton").Enabled);
            using (var dialogs = new Dialogs(DialogResult.OK, f => Ui.Find<TextBox>(f, "bookingWindowTextBox").Text = "30"))
            {
                Call(page, "ViewMoveMailboxButton_Click");
                Assert.Equal(new[] { "Booking settings - Conference Room 101" }, dialogs.Shown);
            }
            Commit();
            Assert.Equal("30", new DorneTra.Shared.PowershellObjects.CalendarProcessing(ExchangeOnline.GetCalendarProcessingAsync("room101").Result).BookingWindowInDaysText);
        }

        [Fact]
        public void RoomSettingsWrittenBackUnchangedChangeNothing()
        {
            MailboxPage page = Bind("Conference Room 101");
            using (new Dialogs(DialogResult.OK, f => { foreach (string box in new[] { "bookingWindowTextBox", "floorTextBox", "capacityTextBox" }) Ui.Find<TextBox>(f, box).DataBindings[0].WriteValue(); }))
                Call(page, "ViewMoveMailboxButton_Click");
            Assert.False(users.GetMailbox().HasChanged);
        }

        [Fact]
        public void HidesFromAddressListsInTheDirectory()
        {
            MailboxPage page = Bind("Adele Vance");
            Field<CheckBox>(page, "toggleDisableCheckBox").Checked = true;
            Assert.Equal(users.IsDirSyncEnabled, Field<CheckBox>(page, "toggleUnlockedQuotaStateCheckBox").Enabled);
            Commit();
            Assert.Equal(true, Read("Adele Vance", "msExchHideFromAddressLists"));
        }
    }
}
