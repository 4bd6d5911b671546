using System;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorneTra.Groups;
using DorneTra.Stubs.Cloud;
using Pririza.DorneTra.Properties;
using Pririza.DorneTra.UI;
using Xunit;
using 틳;
using static DorneTra.Tests.Ui;

namespace DorneTra.Tests
{
    // The group page and its three editors, bound to the selected groups of a temporary copy of the seed
    // directory as the property page binds them, with the Microsoft 365 stand-in running.
    [Collection("Settings")]
    public class GroupPageTests : IDisposable
    {
        private const string OU = ",OU=Contoso,DC=contoso,DC=com";
        private readonly SavedSettings saved = new SavedSettings("CloudVersion", "GraphEndpoint", "ExchangeEndpoint", "LicenseServiceUrl", "LoggingUrl", "TokenCacheGraph", "TokenCacheExo");
        private readonly string directory = Path.GetTempFileName();
        private readonly string seed = Path.GetTempFileName();
        private readonly CloudServer cloud;
        private readonly Form host;
        private GroupSelection groups;
        private bool dirty;

        public GroupPageTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.json"), directory, true);
            DirectoryStore.FilePath = directory;
            DirectoryStore.CurrentAccount = "admin";
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.CloudVersion = "standard";
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
            Settings.Default.LicenseServiceUrl = cloud.BaseUrl + "licence/license";
            Settings.Default.LoggingUrl = cloud.BaseUrl + "licence/logging";
            TokenProvider.Default.GetGraphToken(true).Wait();
            TokenProvider.Default.GetExoToken(true).Wait();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            host = Run(() => new Form());
        }

        public void Dispose()
        {
            groups?.Release();
            Run(host.Dispose);
            cloud.Dispose();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            File.Delete(directory);
            File.Delete(seed);
            saved.Dispose();
        }

        // The page of the groups selected in Active Directory Users and Computers, as GroupPropertyPage sets it up.
        private Panel_Groups Page(params string[] names)
        {
            var item = DsObjectNames.Of(names);
            var page = Run(() => new Panel_Groups());
            using (var messages = new Dialogs())
            {
                Run(() =>
                {
                    // The groups post their changes to the page's thread, as in MMC.
                    SynchronizationContext previous = SynchronizationContext.Current;
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    groups = new GroupSelection(new 틳.DsObjectNames(item));
                    SynchronizationContext.SetSynchronizationContext(previous);

                    UiHelper.SetDefaultBackColor(page);
                    page.Dock = DockStyle.Fill;
                    page.Groups = groups;
                    groups.DataChanged += (s, e) => dirty = true;
                    page.DataBind();
                    host.Controls.Add(page);
                    host.Show();
                });
                Assert.True(WaitFor(() => groups.Loaded && Find<Label>(page, "labelStatus").Text != "Loading..."));
                Assert.Empty(messages.Shown);
            }
            return page;
        }

        private static DirectoryMember[] Members(params string[] names) => names.Select(name => new DirectoryMember("CN=" + name + OU)).ToArray();

        private static PropertyValueCollection Saved(string group, string attribute) => new DirectoryEntry("LDAP://CN=" + group + OU).Properties[attribute];

        private static readonly string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pririza", "DorneTra.log");
        private readonly long logStart = File.Exists(log) ? new FileInfo(log).Length : 0;

        // What the error reporter logged during the test.
        private string Logged()
        {
            using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = logStart;
                return new StreamReader(stream).ReadToEnd();
            }
        }

        private void Commit() => groups.CommitChangesAsync(false).Wait();

        [Fact]
        public void PageShowsAGroupsNameMailStateSyncOptionAndStatus()
        {
            var page = Page("Marketing");
            Assert.True(WaitFor(() => Find<Label>(page, "labelName").Text == "marketing@contoso.com"));
            Assert.Equal("Marketing", Find<TextBox>(page, "textPrimary").Text);
            Assert.Equal("marketing", Find<TextBox>(page, "textSecondary").Text);
            Assert.False(Find<Button>(page, "buttonReload").Visible);
            Assert.True(Find<Button>(page, "buttonFirstEditor").Enabled);
            Assert.True(Find<Button>(page, "buttonThirdEditor").Enabled);
            Assert.False(Find<CheckBox>(page, "checkOptionTwo").Checked);
            Assert.False(Find<CheckBox>(page, "checkOptionThree").Enabled);
            Assert.Equal("Synchronize with Office 365 after saving", Find<CheckBox>(page, "checkOptionThree").Text);
            Assert.Equal("", Find<Label>(page, "labelStatus").Text);
            Assert.False(dirty);
        }

        [Fact]
        public void ReleasedGroupsNoLongerFollowTheSignIn()
        {
            Page("Marketing");
            object marketing = groups.GetItem(0);
            groups.Release();
            Assert.DoesNotContain(marketing, TokenFollowers());
        }

        [Fact]
        public void PageShowsSeveralGroupsTogether()
        {
            var page = Page("Marketing", "Sales Team");
            Assert.Equal("<multiple values>", Find<TextBox>(page, "textPrimary").Text);
            Assert.False(Find<TextBox>(page, "textPrimary").Enabled);
            Assert.False(Find<Button>(page, "buttonEditItem").Enabled);
            Assert.True(Find<Button>(page, "buttonReload").Visible);
            Assert.Equal("Not mail-enabled", Find<Label>(page, "labelStatus").Text);
        }

        [Fact]
        public void MailEnabledGroupIsSavedToTheDirectory()
        {
            var page = Page("Sales Team");
            Assert.Equal("Not mail-enabled", Find<Label>(page, "labelStatus").Text);
            Run(() => Find<Button>(page, "buttonReload").PerformClick());
            Assert.True(WaitFor(() => Find<Button>(page, "buttonFirstEditor").Enabled && !Find<Button>(page, "buttonReload").Visible
                && Find<TextBox>(page, "textPrimary").Text == "Sales Team" && Find<TextBox>(page, "textSecondary").Text == "SalesTeam"));
            groups.GetItem(0).Dispose();
            Assert.True(dirty);
            Commit();

            Assert.Equal("SalesTeam", Saved("Sales Team", "mailNickname").Value);
            Assert.Equal("salesteam@contoso.com", Saved("Sales Team", "mail").Value);
            Assert.Contains("SMTP:salesteam@contoso.com", (object[])Saved("Sales Team", "proxyAddresses").Value);
            Assert.Equal(1, Saved("Sales Team", "msExchRecipientDisplayType").Value);
            Assert.Equal("CN=MOD Administrator,CN=Users,DC=contoso,DC=com", Saved("Sales Team", "managedBy").Value);
        }

        [Fact]
        public void DeliveryManagementIsWrittenToTheGroupAndSaved()
        {
            var page = Page("Marketing");
            using (new Dialogs(DialogResult.OK, form =>
            {
                Assert.Equal("Delivery management - Marketing", form.Text);
                Assert.True(Find<RadioButton>(form, "onlySendersRadioButton").Checked);
                Assert.Equal(new[] { "Adele Vance" }, Find<MemberListEditor>(form, "acceptSendersEditor").Members.Select(m => m.DisplayName));
                Find<MemberListEditor>(form, "acceptSendersEditor").Members = Members("Adele Vance", "Sales Team");
                Find<RadioButton>(form, "rejectListedRadioButton").Checked = true;
                Find<MemberListEditor>(form, "rejectSendersEditor").Members = Members("Alex Wilber");
                Find<CheckBox>(form, "requireAuthenticationCheckBox").Checked = true;
                Find<CheckBox>(form, "moderationCheckBox").Checked = true;
                Find<MemberListEditor>(form, "moderatorsEditor").Members = Members("Megan Bowen");
                Find<MemberListEditor>(form, "bypassModerationEditor").Members = Members("Alex Wilber");
                Find<RadioButton>(form, "notifyInternalRadioButton").Checked = true;
                Find<Button>(form, "acceptButton").PerformClick();
            }))
            {
                Run(() => Find<Button>(page, "buttonFirstEditor").PerformClick());
            }
            Assert.True(dirty);
            Commit();

            Assert.Equal("CN=Adele Vance" + OU, Saved("Marketing", "authOrig").Value);
            Assert.Equal("CN=Sales Team" + OU, Saved("Marketing", "dLMemSubmitPerms").Value);
            Assert.Equal("CN=Alex Wilber" + OU, Saved("Marketing", "unauthOrig").Value);
            Assert.Equal(true, Saved("Marketing", "msExchRequireAuthToSendTo").Value);
            Assert.Equal(true, Saved("Marketing", "msExchEnableModeration").Value);
            Assert.Equal("CN=Megan Bowen" + OU, Saved("Marketing", "msExchModeratedByLink").Value);
            Assert.Equal("CN=Alex Wilber" + OU, Saved("Marketing", "msExchBypassModerationLink").Value);
            Assert.Equal(2, Saved("Marketing", "msExchModerationFlags").Value);
        }

        [Fact]
        public void SenderBothAcceptedAndRejectedIsRefused()
        {
            Page("Marketing");
            var dialog = Run(() =>
            {
                var shown = new DeliveryManagementDialog(groups);
                shown.Show();
                Find<RadioButton>(shown, "rejectListedRadioButton").Checked = true;
                Find<MemberListEditor>(shown, "rejectSendersEditor").Members = Members("Adele Vance");
                return shown;
            });
            using (new Dialogs())
            {
                Run(() => Find<Button>(dialog, "acceptButton").PerformClick());
            }
            Assert.Contains(" A sender cannot be both accepted and rejected: \"Adele Vance\"" + Environment.NewLine, Logged());
            Assert.Equal(DialogResult.None, dialog.DialogResult);
            Assert.True(dialog.Visible);
            Run(dialog.Close);
        }

        [Fact]
        public void ManagersAreWrittenToTheGroupAndSaved()
        {
            var page = Page("Marketing");
            using (new Dialogs(DialogResult.OK, form =>
            {
                Assert.Equal("megan@contoso.com", Find<TextBox>(form, "managerTextBox").Text);
                Find<ManagerPicker>(form, "managedByPicker").Members = Members("Alex Wilber");
                Find<MemberListEditor>(form, "managersEditor").Members = Members("Adele Vance", "Megan Bowen");
                Find<Button>(form, "acceptButton").PerformClick();
            }))
            {
                Run(() => Find<Button>(page, "buttonSecondEditor").PerformClick());
            }
            Commit();

            Assert.Equal("CN=Alex Wilber" + OU, Saved("Marketing", "managedBy").Value);
            Assert.Equal(new object[] { "CN=Adele Vance" + OU, "CN=Megan Bowen" + OU }, Saved("Marketing", "msExchCoManagedByLink").Value);
        }

        [Fact]
        public void OwnersAreSaved()
        {
            var page = Page("Marketing");
            using (new Dialogs(DialogResult.OK, form =>
            {
                Assert.Equal(new[] { "Megan Bowen" }, Find<MemberListEditor>(form, "ownersEditor").Members.Select(m => m.DisplayName));
                Find<MemberListEditor>(form, "ownersEditor").Members = Members("Alex Wilber", "Adele Vance");
                Find<Button>(form, "acceptButton").PerformClick();
            }))
            {
                Run(() => Find<Button>(page, "buttonThirdEditor").PerformClick());
            }
            Commit();

            Assert.Equal("CN=Alex Wilber" + OU, Saved("Marketing", "managedBy").Value);
            Assert.Equal("CN=Adele Vance" + OU, Saved("Marketing", "msExchCoManagedByLink").Value);
        }

        [Fact]
        public void EditorsLeftUnchangedWriteNothingToSeveralGroups()
        {
            var page = Page("Marketing", "Retail Security");
            string before = File.ReadAllText(directory);
            foreach (string editor in new[] { "buttonFirstEditor", "buttonSecondEditor", "buttonThirdEditor" })
            {
                using (new Dialogs())
                    Run(() => Find<Button>(page, editor).PerformClick());
            }
            Assert.False(dirty);
            Commit();
            Assert.Equal(before, File.ReadAllText(directory));
        }

        [Fact]
        public void EmptyOwnerListIsRefused()
        {
            Page("Marketing");
            var dialog = Run(() =>
            {
                var shown = new GroupOwnersDialog(groups);
                shown.Show();
                Find<MemberListEditor>(shown, "ownersEditor").Members = new DirectoryMember[0];
                return shown;
            });
            using (new Dialogs())
            {
                Run(() => Find<Button>(dialog, "acceptButton").PerformClick());
            }
            Assert.Contains(" A group must have at least one owner." + Environment.NewLine, Logged());
            Assert.True(dialog.Visible);
            Run(dialog.Close);
        }

        [Fact]
        public void CustomAttributesAndEmailAddressesAreSaved()
        {
            var page = Page("Marketing");
            using (new Dialogs(DialogResult.OK, form => Find<TextBox>(form, "textBoxCustomAttribute3").Text = "Sales"))
            {
                Run(() => Find<Button>(page, "buttonEntries").PerformClick());
            }
            using (new Dialogs(DialogResult.OK, form =>
            {
                Find<TextBox>(form, "textNewAddress").Text = "smtp:mkt@contoso.com";
                Find<Button>(form, "buttonAdd").PerformClick();
            }))
            {
                Run(() => Find<Button>(page, "buttonEditItem").PerformClick());
            }
            Assert.True(dirty);
            Commit();
            Assert.Equal("Sales", Saved("Marketing", "extensionAttribute3").Value);
            Assert.Equal(new object[] { "SMTP:marketing@contoso.com", "smtp:marketing@contoso.onmicrosoft.com", "smtp:mkt@contoso.com" }, Saved("Marketing", "proxyAddresses").Value);
        }

        [Fact]
        public void MemberListEditorAddsRecipientsFoundInTheDirectory()
        {
            var editor = Run(() => new MemberListEditor { Members = Members("Megan Bowen") });
            Run(() =>
            {
                host.Controls.Add(editor);
                host.Show();
            });
            using (new Dialogs(DialogResult.OK, form =>
            {
                ((RecipientSearchDialog)form).Search("a");
                var results = Find<ListBox>(form, "resultListBox");
                Assert.Equal(new[] { "adele@contoso.com", "alex@contoso.com" }, results.Items.Cast<DirectoryMember>().Select(m => m.PrimarySmtpAddress));
                results.SelectedIndex = 0;
            }))
            {
                Run(() => Find<Button>(editor, "addButton").PerformClick());
            }
            Assert.Equal(new[] { "Adele Vance", "Megan Bowen" }, editor.Members.Select(m => m.DisplayName));
            Assert.Equal("CN=Adele Vance" + OU, editor.Members[0].DistinguishedName);
        }
    }
}
