using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Threading;
using DorneTra.Mailbox;
using DorneTra.Shared.PowershellObjects;
using DorneTra.Stubs.Cloud;
using Pririza.DorneTra.Properties;
using Recipients;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The Exchange Online client against the Microsoft 365 stand-in, signed in as the tenant's admin.
    [Collection("Settings")]
    public class ExchangeTests : IDisposable
    {
        private const string AdeleId = "a1f5c8e2-0b7d-4c61-9d3e-1f2a3b4c5d02";
        private const string MarketingId = "c2e4a6b8-1d3f-4a5b-8c7d-9e0f1a2b3c01";
        private readonly string seed = Path.GetTempFileName();
        private readonly CloudServer cloud;
        private readonly SavedSettings saved = new SavedSettings("CloudVersion", "ExchangeEndpoint", "GraphEndpoint", "TokenCacheExo", "TokenCacheGraph");
        private readonly SynchronizationContext context = new SynchronizationContext();

        public ExchangeTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.CloudVersion = "standard";
            Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            TokenProvider.Default.GetExoToken(true).Wait();
            TokenProvider.Default.GetGraphToken(true).Wait();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
        }

        public void Dispose()
        {
            cloud.Dispose();
            File.Delete(seed);
            saved.Dispose();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
        }

        private static string LogText() =>
            File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pririza", "DorneTra.log"));

        [Fact]
        public void ContactRecipientMailboxAndGroupAreFoundByAddressIdOrFilter()
        {
            RecipientInfo contact = new RecipientInfo("patti@fabrikam.com", context, false);
            contact.LoadAsync(ExchangeOnline.GetMailContactAsync("patti@fabrikam.com").Result).Wait();
            Assert.True(contact.Exists);
            Assert.Equal("MailContact", contact.RecipientType);
            Assert.Equal("patti@fabrikam.com", contact.PrimarySmtpAddress);

            Assert.Equal("UserMailbox", ExchangeOnline.GetRecipientByObjectIdAsync(AdeleId).Result.Members["RecipientTypeDetails"].Value);
            Assert.Equal("adele", ExchangeOnline.GetMailboxByObjectIdAsync(AdeleId).Result.Members["Alias"].Value);
            Assert.Equal("Adele Vance", ExchangeOnline.GetMailboxAsync("adele@contoso.com").Result.Members["DisplayName"].Value);
            PSObject synchronizedGroup = SynchronizedGroupLookup.FindBySidAsync("S-1-5-21-1004336348-1177238915-682003330-1111").Result;
            Assert.Equal("marketing@contoso.com", ExchangeOnline.GetDistributionGroupByObjectIdAsync(synchronizedGroup.Members["id"].Value.ToString()).Result.Members["PrimarySmtpAddress"].Value);
            Assert.Null(ExchangeOnline.GetDistributionGroupByObjectIdAsync(AdeleId).Result);
        }

        [Fact]
        public void MailboxForwardingHidingAndAutomaticRepliesAreChangedAndReadBack()
        {
            ExchangeOnline.SetMailboxAsync("adele@contoso.com", p =>
            {
                p.Add("ForwardingSmtpAddress", "smtp:alex@contoso.com");
                p.Add("DeliverToMailboxAndForward", true);
                p.Add("HiddenFromAddressListsEnabled", true);
            }).Wait();
            PSObject mailbox = ExchangeOnline.GetMailboxAsync("adele@contoso.com").Result;
            Assert.Equal("smtp:alex@contoso.com", mailbox.Members["ForwardingSmtpAddress"].Value);
            Assert.Equal(true, mailbox.Members["DeliverToMailboxAndForward"].Value);
            Assert.Equal(true, mailbox.Members["HiddenFromAddressListsEnabled"].Value);

            Assert.False(new AutoReplyConfig(ExchangeOnline.GetAutoReplyConfigurationAsync("adele@contoso.com").Result).AutoReplyEnabled);
            DateTime start = new DateTime(2026, 12, 24, 8, 0, 0);
            ExchangeOnline.SetAutoReplyConfigurationAsync("adele@contoso.com", "Scheduled", start, start.AddDays(7), "Out of office", "Away until January", "Known").Wait();
            AutoReplyConfig replies = new AutoReplyConfig(ExchangeOnline.GetAutoReplyConfigurationAsync("adele@contoso.com").Result);
            Assert.Equal("Scheduled", replies.ReplyMode);
            Assert.Equal(start, replies.StartTime);
            Assert.Equal(start.AddDays(7), replies.EndTime);
            Assert.Equal("Out of office", replies.InternalMessage);
            Assert.Equal("Known", replies.ExternalAudience);
        }

        [Fact]
        public void SendAsTrusteesAndFullAccessAreAddedAndRemoved()
        {
            MembershipInfo group = new MembershipInfo("marketing@contoso.com", context, true);
            group.LoadAsync(ExchangeOnline.GetDistributionGroupByObjectIdAsync(MarketingId).Result).Wait();
            Assert.Equal(new[] { "adele@contoso.com" }, group.GetMemberOf());
            Assert.Equal("Adele Vance <adele@contoso.com>", group.GetExchangeItems().Single().NameWithMail);

            group.SetExchangeItems(new[] { new RecipientItem(ExchangeOnline.GetMailboxAsync("alex@contoso.com").Result) });
            group.CommitAsync().Wait();
            Assert.Equal(new[] { "alex@contoso.com" }, ExchangeOnline.GetRecipientPermissionsAsync("marketing").Result.Select(p => p.Members["Trustee"].Value));

            ExchangeOnline.AddFullAccessPermissionAsync("adele@contoso.com", "admin@contoso.com", true).Wait();
            ExchangeOnline.RemoveFullAccessPermissionAsync("adele@contoso.com", "alex@contoso.com").Wait();
            Collection<PSObject> fullAccess = ExchangeOnline.GetMailboxPermissionsAsync("adele@contoso.com").Result;
            Assert.Equal(new[] { "NT AUTHORITY\\SELF", "admin@contoso.com" }, fullAccess.Select(p => p.Members["User"].Value));
        }

        [Fact]
        public void SendAsTrusteesOfAFurtherSelectedGroupAreReplaced()
        {
            MembershipInfo group = new MembershipInfo("marketing@contoso.com", context, false);
            group.LoadAsync(ExchangeOnline.GetDistributionGroupByObjectIdAsync(MarketingId).Result).Wait();
            group.SetExchangeItems(new[] { new RecipientItem(ExchangeOnline.GetMailboxAsync("alex@contoso.com").Result) });
            group.CommitAsync().Wait();
            Assert.Equal(new[] { "alex@contoso.com" }, ExchangeOnline.GetRecipientPermissionsAsync("marketing").Result.Select(p => p.Members["Trustee"].Value));
        }

        [Fact]
        public void CalendarPermissionsCalendarProcessingAndPlaceAreChangedAndReadBack()
        {
            string calendar = "adele:\\" + ExchangeOnline.GetCalendarFolderStatisticsAsync("adele@contoso.com").Result.Single().Members["Name"].Value;
            ExchangeOnline.InvokeFolderPermissionCommandAsync("Set-MailboxFolderPermission", calendar, "Default", "Reviewer", null).Wait();
            ExchangeOnline.InvokeFolderPermissionCommandAsync("Add-MailboxFolderPermission", calendar, "admin@contoso.com", "Editor", "Delegate").Wait();
            ExchangeOnline.InvokeFolderPermissionCommandAsync("Remove-MailboxFolderPermission", calendar, "alex@contoso.com").Wait();
            Collection<PSObject> entries = ExchangeOnline.GetMailboxFolderPermissionsAsync(calendar).Result;
            Assert.Equal(new[] { "Default", "Anonymous", "MOD Administrator" }, entries.Select(e => e.Members["User"].Value.ToString()));
            Assert.Equal("Reviewer", ((System.Collections.ArrayList)((PSObject)entries[0].Members["AccessRights"].Value).BaseObject)[0]);
            Assert.Equal("Delegate", entries[2].Members["SharingPermissionFlags"].Value);

            Assert.Equal("90", new CalendarProcessing(ExchangeOnline.GetCalendarProcessingAsync("room101").Result).BookingWindowInDaysText);
            ExchangeOnline.SetCalendarProcessingAsync("room101", p => p.Add("BookingWindowInDays", 30)).Wait();
            Assert.Equal("30", new CalendarProcessing(ExchangeOnline.GetCalendarProcessingAsync("room101").Result).BookingWindowInDaysText);

            PlaceSettings place = new PlaceSettings(ExchangeOnline.GetPlaceAsync("room101").Result);
            Assert.Equal("Building 1", place.Building);
            place.Building = "Building 2";
            ExchangeOnline.SetPlaceAsync("room101", p => place.changedKeys.ForEach(k => p.Add(k, place.values[k]))).Wait();
            Assert.Equal("Building 2", new PlaceSettings(ExchangeOnline.GetPlaceAsync("room101").Result).Building);
        }

        [Fact]
        public void AnUnknownIdentityShowsTheApiErrorThroughMMMResult()
        {
            Dialogs dialogs = new Dialogs();
            using (dialogs)
                Assert.Null(ExchangeOnline.GetMailboxAsync("nobody@contoso.com").Result);
            Assert.Equal("Office 365", dialogs.Shown.LastOrDefault());
            Assert.Contains("Get-Mailbox: Error executing cmdlet Get-Mailbox. The operation couldn't be performed because object 'nobody@contoso.com' couldn't be found. ManagementObjectNotFoundException", LogText());
        }

        [Fact]
        public void WithoutATokenNothingIsSent()
        {
            Settings.Default.TokenCacheExo = null;
            Assert.Null(ExchangeOnline.GetMailboxAsync("adele@contoso.com").Result);
            Assert.Contains("Get-Mailbox: not signed in to Exchange Online.", LogText());
        }
    }
}
