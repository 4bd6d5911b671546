using System;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Threading;
using DorneTra.Mailbox;
using DorneTra.Stubs.Cloud;
using DorneTraSnapIn;
using Pririza.DorneTra.Directory;
using Pririza.DorneTra.Properties;
using Newtonsoft.Json.Linq;
using Xunit;
using ActiveDirectoryObjects;
using 틳;

namespace DorneTra.Tests
{
    // The Active Directory objects the pages edit, over a temporary copy of the seed directory, with
    // Microsoft 365 (verified domains, Exchange Online, the licence service) from its stand-in.
    [Collection("Settings")]
    public class DirectoryTests : IDisposable
    {
        private const string OU = ",OU=Contoso,DC=contoso,DC=com";
        private const string MarketingSid = "S-1-5-21-1004336348-1177238915-682003330-1111";
        private readonly SavedSettings saved = new SavedSettings("CloudVersion", "GraphEndpoint", "ExchangeEndpoint", "LicenseServiceUrl", "LoggingUrl");
        private readonly string directory = Path.GetTempFileName();
        private readonly string seed = Path.GetTempFileName();
        private readonly CloudServer cloud;

        public DirectoryTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.json"), directory, true);
            JObject tenant = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json")));
            tenant["groups"].Single(g => (string)g["displayName"] == "Marketing")["onPremisesSecurityIdentifier"] = MarketingSid;
            File.WriteAllText(seed, tenant.ToString());
            DirectoryStore.FilePath = directory;
            DirectoryStore.CurrentAccount = "admin";
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.CloudVersion = "standard";
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
            Settings.Default.LicenseServiceUrl = cloud.BaseUrl + "licence/license";
            Settings.Default.LoggingUrl = cloud.BaseUrl + "licence/logging";
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            TokenProvider.Default.GetGraphToken().Wait();
            TokenProvider.Default.GetExoToken().Wait();
        }

        public void Dispose()
        {
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            cloud.Dispose();
            saved.Dispose();
            File.Delete(directory);
            File.Delete(seed);
        }

        private static DirectoryEntry Entry(string cn) => new DirectoryEntry("LDAP://dc01.contoso.com/CN=" + cn + OU);

        private static object Read(string cn, string attribute) => Entry(cn).Properties[attribute].Value;

        // Waits for the object's background work; an error it shows meanwhile fails the test instead of blocking it.
        private static void Finish(IDisposable item)
        {
            using (var dialogs = new Dialogs())
            {
                item.Dispose();
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void TheSelectedContactsAreReadFromTheDsObjectNamesData()
        {
            var contacts = new ContactSelection(new 틳.DsObjectNames(DsObjectNames.Of("Patti Fernandez", "Nestor Wilke")));
            Assert.Equal(2, contacts.GetCount());
            using (new Dialogs())
            {
                // Each contact checks the licence as it loads; saving the settings side by side may fail and be shown.
                contacts.GetContact(0).Dispose();
                contacts.GetContact(1).Dispose();
            }
            Assert.Equal(new[] { "Patti Fernandez (Fabrikam)", null }, new[] { contacts.GetContact(0).DisplayName, contacts.GetContact(1).DisplayName });
            Assert.Equal(new[] { true, false }, new[] { contacts.GetContact(0).MailEnabled, contacts.GetContact(1).MailEnabled });
            Assert.Equal("patti@fabrikam.com", contacts.GetContact(0).PrimarySmtpAddress);
        }

        [Fact]
        public void AContactAlreadyMailEnabledIsLeftAsItIs()
        {
            var contact = new ActiveDirectoryContact(Entry("Patti Fernandez"), new SynchronizationContext(), false, false);
            contact.EnableMail(true);
            Finish(contact);
            Assert.True(contact.MailEnabled);
            Assert.False(contact.HasChanges);
            Assert.Equal("patti.fabrikam", contact.Alias);
        }

        [Fact]
        public void AnUnreachableDirectoryFailsTheCommitAndSaysSo()
        {
            var contact = new ActiveDirectoryContact(Entry("Nestor Wilke"), new SynchronizationContext(), false, false);
            contact.EnableMail(false);
            Finish(contact);
            DirectoryStore.FilePath = directory + ".moved";
            var dialogs = new Dialogs();
            using (dialogs)
                contact.CommitChanges(false).Wait();
            Assert.Equal(new[] { "Office 365" }, dialogs.Shown);
            DirectoryStore.FilePath = directory;
            Assert.Null(Read("Nestor Wilke", "mailNickname"));
        }

        private class ContactEntry : ContactBase
        {
            public ContactEntry(DirectoryEntry entry) : base(entry) { }
        }

        private class User : MailEnabledRecipient
        {
            public User(DirectoryEntry entry) : base(entry) { }
        }

        [Fact]
        public void UsersExchangeAttributesAreCommittedToTheDirectory()
        {
            var user = new User(Entry("Alex Wilber"));
            var addresses = user.EmailAddresses;
            addresses.Add(new MailObjectAddress { Type = MailObjectAddress.addressTypeSMTP, Email = "a.wilber@contoso.com" });
            user.Alias = "awilber";
            user.TargetAddress = "SMTP:awilber@contoso.mail.onmicrosoft.com";
            user.EmailAddresses = addresses;
            user.HideFromAddressLists = true;
            user.CustomAttributes = Enumerable.Range(1, 15).Select(i => i == 3 ? "Sales" : null).ToArray();
            Assert.True(user.HasChanged);
            user.CommitDirectoryChanges();

            var again = new User(Entry("Alex Wilber"));
            Assert.Equal("awilber", again.Alias);
            Assert.Equal("SMTP:awilber@contoso.mail.onmicrosoft.com", again.TargetAddress);
            Assert.Equal(new[] { "SMTP:alex@contoso.com", "smtp:alex@contoso.onmicrosoft.com", "smtp:alex@contoso.mail.onmicrosoft.com", "smtp:a.wilber@contoso.com" }, again.EmailAddresses.ToArray());
            Assert.Equal("alex@contoso.com", again.PrimarySmtpAddress);
            Assert.True(again.HideFromAddressLists);
            Assert.Equal("Sales", again.CustomAttributes[2]);
            Assert.Null(again.CustomAttributes[0]);
            Assert.Equal(44220983382016L, again.GetLongValue("msExchVersion"));
        }

        [Fact]
        public void MailboxTypeAndArchiveAttributesAreCommittedWithTheirDirectoryTypes()
        {
            Assert.True(new User(Entry("Adele Vance")).provisionArchive);
            var user = new User(Entry("Megan Bowen"));
            Assert.False(user.provisionArchive);
            Guid archive = Guid.NewGuid();
            user.msExchRecipientTypeDetails = 34359738368;
            user.msExchRemoteRecipientType = 102;
            user.msExchArchiveGUID = archive.ToByteArray();
            user.msExchArchiveName = "In-Place Archive - Megan Bowen";
            user.CommitDirectoryChanges();

            var again = new User(Entry("Megan Bowen"));
            Assert.Equal(34359738368, again.msExchRecipientTypeDetails);
            Assert.Equal(102, again.msExchRemoteRecipientType);
            Assert.True(again.provisionArchive);
            Assert.Equal(archive, new Guid(again.msExchArchiveGUID));
            Assert.Equal("In-Place Archive - Megan Bowen", again.msExchArchiveName);
        }

        // A commit writes the directory type of the user's mailbox; a licence that brings Exchange also writes the
        // archive of the mailbox.
        [Fact]
        public void AMailboxCommitsItsRecipientTypeAndArchive()
        {
            new User(Entry("Adele Vance")) { msExchRemoteRecipientType = 4, msExchArchiveGUID = null, msExchArchiveName = null }.CommitDirectoryChanges();
            var user = new RecipientProfile(Entry("Adele Vance"), new SynchronizationContext(), false, false);
            Assert.True(SpinWait.SpinUntil(() => user.Licenses.IsLoaded && user.Mailbox.IsLoaded, 20000));
            user.AssignLicense = "O365_BUSINESS_PREMIUM";
            using (var dialogs = new Dialogs())
            {
                user.CommitChanges(false).Wait();
                user.Dispose();
                Assert.Empty(dialogs.Shown);
            }

            var again = new User(Entry("Adele Vance"));
            Assert.Equal(-2147483642, Read("Adele Vance", "msExchRecipientDisplayType"));
            Assert.Equal(2147483648L, again.msExchRecipientTypeDetails);
            Assert.Equal(4L, again.msExchRemoteRecipientType);
            Assert.Equal(new Guid("e1a2b3c4-d5e6-4f70-8a9b-0c1d2e3f4b02").ToByteArray(), again.msExchArchiveGUID);
            Assert.Equal("In-Place Archive - Adele Vance", again.msExchArchiveName);
        }
    }
}
