using System;
using System.Collections.Concurrent;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorneTra.Stubs.Cloud;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The contact page: the contact selection built from the DSOBJECTNAMES data and its page control, over a
    // temporary copy of the seed directory, with the Microsoft 365 stand-in, behind the licence check.
    [Collection("Settings")]
    public class ContactPageTests : IDisposable
    {
        private const string Path0 = "LDAP://dc01.contoso.com/CN=";
        private const string OU = ",OU=Contoso,DC=contoso,DC=com";
        private readonly string directory = Path.GetTempFileName();
        private readonly string seed = Path.GetTempFileName();
        private readonly CloudServer cloud;
        private readonly Form host = Ui.Run(() => new Form());
        private readonly string savedGraph = Settings.Default.GraphEndpoint;
        private readonly string savedExchange = Settings.Default.ExchangeEndpoint;
        private readonly string savedCloudVersion = Settings.Default.CloudVersion;
        private readonly PageThread pageThread = new PageThread();
        private ContactSelection contacts;

        // The page's thread: what the selection and its contacts post to it runs when the test pumps, as on MMC's message loop.
        private sealed class PageThread : SynchronizationContext
        {
            private readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue(() => d(state));

            public void Run()
            {
                while (posted.TryDequeue(out Action action))
                    action();
            }
        }

        public ContactPageTests()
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
            Task.Run(async () => { await TokenProvider.Default.GetGraphToken(true); await TokenProvider.Default.GetExoToken(true); }).Wait();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
        }

        public void Dispose()
        {
            using (new Dialogs())
            {
                contacts?.Release();
            }
            Ui.Run(host.Dispose);
            cloud.Dispose();
            File.Delete(directory);
            File.Delete(seed);
            Settings.Default.GraphEndpoint = savedGraph;
            Settings.Default.ExchangeEndpoint = savedExchange;
            Settings.Default.CloudVersion = savedCloudVersion;
            Settings.Default.TokenCacheGraph = null;
            Settings.Default.TokenCacheExo = null;
        }

        // As MMC does on OnInitialize: the page control is bound to the selection once the contacts are loaded.
        private ContactPageControl Page(params string[] names)
        {
            SynchronizationContext outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(pageThread);
            contacts = new ContactSelection(new 틳.DsObjectNames(DsObjectNames.Of(names)));
            SynchronizationContext.SetSynchronizationContext(outer);
            Assert.True(WaitFor(() => Enumerable.Range(0, contacts.GetCount()).All(i => contacts.GetContact(i).MailContactData.IsLoaded)));
            return Ui.Run(() =>
            {
                var page = new ContactPageControl { Dock = DockStyle.Fill, Contacts = contacts };
                page.DataBind();
                host.Controls.Add(page);
                host.Show();
                return page;
            });
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        private bool WaitFor(Func<bool> condition)
        {
            return Ui.WaitFor(() =>
            {
                pageThread.Run();
                return condition();
            }, 15);
        }

        private void Commit() => Task.Run(() => contacts.CommitChangesAsync(false)).Wait();

        private static DirectoryEntry Entry(string name) => new DirectoryEntry(Path0 + name + OU);

        private static string[] FirstAttributes(string name) => new[] { 1, 2, 3 }.Select(i => (string)Entry(name).Properties["extensionAttribute" + i].Value).ToArray();

        [Fact]
        public void ReleasedContactsNoLongerFollowTheSignIn()
        {
            Page("Patti Fernandez");
            object patti = contacts.GetContact(0);
            contacts.Release();
            Assert.DoesNotContain(patti, Ui.TokenFollowers());
        }

        [Fact]
        public void ContactIsShownWithItsExchangeOnlineRecipient()
        {
            var page = Page("Patti Fernandez");
            Assert.Equal("patti@fabrikam.com", Find<Label>(page, "labelName").Text);
            Assert.Equal("MailContact", Find<Label>(page, "labelType").Text);
            Assert.Equal("patti.fabrikam", Find<TextBox>(page, "textBoxAlias").Text);
            Assert.True(Find<CheckBox>(page, "checkBoxSetting").Enabled);
            Assert.True(Find<Button>(page, "buttonEmailAddresses").Enabled);
            Assert.False(Find<Button>(page, "buttonApply").Visible);
            Assert.Equal(contacts.DirSyncText, Find<CheckBox>(page, "checkBoxSync").Text);
        }

        [Fact]
        public void SeveralContactsShowTheMultipleSelectionText()
        {
            var page = Page("Patti Fernandez", "Nestor Wilke");
            Assert.Equal(2, contacts.GetCount());
            Assert.Equal("<multiple selection>", Find<Label>(page, "labelName").Text);
            Assert.Equal("<multiple selection>", Find<TextBox>(page, "textBoxAlias").Text);
            Assert.False(Find<TextBox>(page, "textBoxAlias").Enabled);
            Assert.False(Find<Button>(page, "buttonEmailAddresses").Enabled);
        }

        [Fact]
        public void AliasAndHideFromAddressListsAreCommittedToTheDirectory()
        {
            var page = Page("Patti Fernandez");
            int changes = 0;
            contacts.DataChanged += (s, e) => changes++;
            Ui.Run(() =>
            {
                Find<TextBox>(page, "textBoxAlias").Text = "patti.f";
                Find<CheckBox>(page, "checkBoxSetting").Checked = true;
            });
            Assert.True(WaitFor(() => changes > 0));
            Commit();

            var entry = Entry("Patti Fernandez");
            Assert.Equal("patti.f", entry.Properties["mailNickname"].Value);
            Assert.Equal(true, entry.Properties["msExchHideFromAddressLists"].Value);
        }

        [Fact]
        public void CustomAttributesOfSeveralContactsAreEditedInTheirDialog()
        {
            var page = Page("Patti Fernandez", "Nestor Wilke");
            contacts.GetContact(0).CustomAttributes = new[] { "Partner", "Fabrikam" }.Concat(Enumerable.Repeat<string>(null, 13)).ToArray();
            contacts.GetContact(1).CustomAttributes = new[] { "Partner", "Northwind" }.Concat(Enumerable.Repeat<string>(null, 13)).ToArray();
            using (var dialogs = new Dialogs(DialogResult.OK, form =>
            {
                Assert.Equal("Partner", Find<TextBox>(form, "textBoxCustomAttribute1").Text);
                Assert.Equal("", Find<TextBox>(form, "textBoxCustomAttribute2").Text);
                Find<TextBox>(form, "textBoxCustomAttribute3").Text = "Europe";
            }))
            {
                Ui.Run(() => Find<Button>(page, "buttonCustomAttributes").PerformClick());
                Assert.Single(dialogs.Shown);
            }
            Commit();

            Assert.Equal(new[] { "Partner", "Fabrikam", "Europe" }, FirstAttributes("Patti Fernandez"));
            Assert.Equal(new[] { "Partner", "Northwind", "Europe" }, FirstAttributes("Nestor Wilke"));
        }

        [Fact]
        public void EmailAddressesAndTargetAddressAreEditedInTheirDialog()
        {
            var page = Page("Patti Fernandez");
            using (new Dialogs(DialogResult.OK, form =>
            {
                Find<TextBox>(form, "textNewAddress").Text = "patti.fernandez@fabrikam.com";
                Find<Button>(form, "buttonAdd").PerformClick();
                Find<TextBox>(form, "textTargetAddress").Text = "SMTP:patti.fernandez@fabrikam.com";
            }))
            {
                Ui.Run(() => Find<Button>(page, "buttonEmailAddresses").PerformClick());
            }
            Commit();

            var entry = Entry("Patti Fernandez");
            Assert.Equal(new object[] { "SMTP:patti@fabrikam.com", "smtp:patti.fernandez@fabrikam.com" }, (object[])entry.Properties["proxyAddresses"].Value);
            Assert.Equal("SMTP:patti.fernandez@fabrikam.com", entry.Properties["targetAddress"].Value);
        }

        [Fact]
        public void BadEmailAddressIsRefusedWithItsMessage()
        {
            Page("Patti Fernandez");
            var dialog = Ui.Run(() => new EmailAddressesDialog(contacts.GetContact(0)));
            using (var dialogs = new Dialogs())
            {
                Ui.Run(() => Find<TextBox>(dialog, "textNewAddress").Text = "patti at fabrikam");
                Assert.False(Ui.Run(() => dialog.AddAddress()));
                Assert.Equal(new[] { "Office 365" }, dialogs.Shown);
            }
            Assert.Equal(new[] { "SMTP:patti@fabrikam.com" }, dialog.GetEmailAddresses().ToArray());
        }

        [Fact]
        public void ContactIsMailEnabledThenCommitted()
        {
            var page = Page("Nestor Wilke");
            var apply = Find<Button>(page, "buttonApply");
            Assert.True(apply.Visible);
            Ui.Run(apply.PerformClick);
            // The page follows the contact once the mail-enabling has set its attributes.
            Assert.True(WaitFor(() => !apply.Visible && Find<TextBox>(page, "textBoxAlias").Text == "nestor.wilke"
                && Find<Button>(page, "buttonEmailAddresses").Enabled && Find<CheckBox>(page, "checkBoxSetting").Enabled));
            Commit();

            var entry = Entry("Nestor Wilke");
            Assert.Equal("nestor.wilke", entry.Properties["mailNickname"].Value);
            Assert.Equal(6, entry.Properties["msExchRecipientDisplayType"].Value);
            Assert.Contains("SMTP:nestor.wilke@contoso.com", (object[])entry.Properties["proxyAddresses"].Value);
        }
    }
}
