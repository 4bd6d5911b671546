using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Threading;
using DorneTra.Mailbox;
using DorneTra.MicrosoftGraph;
using DorneTra.Stubs.Cloud;
using Licensing;
using Model;
using Pririza.DorneTra.Office365;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The Microsoft Graph client against the Microsoft 365 stand-in, signed in as the tenant's admin.
    [Collection("Settings")]
    public class GraphTests : IDisposable
    {
        private readonly string seed = Path.GetTempFileName();
        private readonly CloudServer cloud;
        private readonly SavedSettings saved = new SavedSettings("CloudVersion", "GraphEndpoint", "TokenCacheGraph");

        public GraphTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.CloudVersion = "standard";
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            TokenProvider.Default.GetGraphToken(true).Wait();
        }

        public void Dispose()
        {
            cloud.Dispose();
            File.Delete(seed);
            saved.Dispose();
        }

        private static readonly string logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pririza", "DorneTra.log");
        private readonly long logStart = File.Exists(logFile) ? new FileInfo(logFile).Length : 0;

        // What the error reporter logged during the test.
        private string LogText()
        {
            if (!File.Exists(logFile))
                return "";
            using (FileStream stream = new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = logStart;
                return new StreamReader(stream).ReadToEnd();
            }
        }

        [Fact]
        public void TenantDomainsAndCompanyComeFromTheSignedInTenant()
        {
            Assert.Equal("contoso", Organization.GetTenant().Result);
            Assert.Equal("contoso.com", Organization.GetDefaultDomain().Result);
            Assert.Equal(new[] { "contoso.com", "contoso.onmicrosoft.com" }, Organization.GetVerifiedDomainNames().Result);

            CompanyInformation company = Organization.GetCompanyInformation().Result;
            Assert.Equal("Contoso", company.DisplayName);
            Assert.Equal("Redmond", company.City);
            Assert.Equal("United States", company.Country);
        }

        [Fact]
        public void UsersAreFoundBySearchTextNamesAndIds()
        {
            Assert.Equal(new[] { "Adele Vance", "MOD Administrator" }, Users.GetUsers("ad", false).Result.Select(u => u.DisplayName));

            User[] byName = Users.GetUsersByName(new[] { "megan@contoso.com", "Adele Vance" }).Result;
            Assert.Equal(new[] { "adele@contoso.com", "megan@contoso.com" }, byName.Select(u => u.UserPrincipalName));

            User[] byId = Users.GetUsersById(new[] { byName[1].Id }).Result;
            Assert.Equal("Megan Bowen", byId.Single().DisplayName);
        }

        [Fact]
        public void PhotoIsReadAndReplaced()
        {
            RecipientPhoto adele = new RecipientPhoto("contoso.com", new SynchronizationContext());
            adele.InitializePhoto("adele@contoso.com").Wait();
            Assert.True(adele.Enabled);
            Assert.Equal(4, adele.Image.Width);

            RecipientPhoto megan = new RecipientPhoto("contoso.com", new SynchronizationContext());
            megan.InitializePhoto("megan@contoso.com").Wait(); // no photo yet: the placeholder stays, nothing is reported
            Assert.True(megan.Enabled);
            Assert.Equal(96, megan.Image.Width);

            MemoryStream stream = new MemoryStream();
            new Bitmap(8, 6).Save(stream, ImageFormat.Png);
            stream.Position = 0;
            megan.Update(stream);
            megan.CommitChanges().Wait();
            Assert.False(megan.HasChanged);
            Assert.Equal(stream.ToArray(), UserPhoto.GetUserPhotoAsBytes("megan@contoso.com").Result);
        }

        [Fact]
        public void LicencesAreAssignedWithTheirPlansAndRemoved()
        {
            PSObject megan = MsGraph.GetObjectAsync("users/megan@contoso.com").Result;
            LicenseCollection licences = new LicenseCollection("contoso.com", new SynchronizationContext());
            licences.LoadAsync((IList<object>)megan.Members["assignedLicenses"].Value, (IList<object>)megan.Members["licenseAssignmentStates"].Value,
                (string)megan.Members["id"].Value).Wait();
            License e3 = licences["ENTERPRISEPACK"];
            int consumed = e3.ConsumedUnits;
            Assert.Equal("Office 365 E3", e3.DisplayName);
            Assert.False(e3.Enabled);

            e3.Enabled = true;
            foreach (ServicePlan plan in e3)
                plan.Enabled = plan.Name != "TEAMS1";
            Assert.True(licences.HasExchange);
            licences.SaveAsync("US").Wait();

            PSObject saved = MsGraph.GetObjectAsync("users/megan@contoso.com").Result;
            PSObject assigned = (PSObject)((object[])saved.Members["assignedLicenses"].Value).Single();
            Assert.Equal("US", saved.Members["usageLocation"].Value);
            Assert.Equal(e3.SkuId, assigned.Members["skuId"].Value);
            Assert.Equal(new object[] { e3["TEAMS1"].Id }, (object[])assigned.Members["disabledPlans"].Value);
            Assert.Equal(consumed + 1, e3.ConsumedUnits);
            Assert.Equal(4, ServerUnits("ENTERPRISEPACK"));

            e3.Enabled = false;
            licences.SaveAsync(null).Wait();
            Assert.Empty((object[])MsGraph.GetObjectAsync("users/megan@contoso.com").Result.Members["assignedLicenses"].Value);
            Assert.Equal(consumed, e3.ConsumedUnits);
            Assert.Equal(3, ServerUnits("ENTERPRISEPACK"));
        }

        // The users of a selection read their licences at the same time, into the one table of units in use: two
        // threads read each licence together until one of them is done with it.
        [Fact]
        public void LicencesReadOnTwoThreadsAtOnce()
        {
            string prefix = Guid.NewGuid() + "-";
            int next = 0;
            DateTime end = DateTime.Now.AddSeconds(1);
            Action read = () =>
            {
                for (int i = next; DateTime.Now < end; i = next)
                {
                    new License(prefix + i, "EMS", 5, 0, 1, new ServicePlan[0]);
                    Interlocked.CompareExchange(ref next, i + 1, i);
                }
            };
            System.Threading.Tasks.Task other = System.Threading.Tasks.Task.Factory.StartNew(read, System.Threading.Tasks.TaskCreationOptions.LongRunning);
            read();
            other.Wait();
        }

        private static int ServerUnits(string partNumber) =>
            (int)OnlineService.GetSubscribedSkus().Result.Single(s => (string)s.Members["skuPartNumber"].Value == partNumber).Members["consumedUnits"].Value;

        [Fact]
        public void DirectoryObjectsAreFoundByImmutableIdBeforeTheirName()
        {
            byte[] adminGuid = Convert.FromBase64String("ED58Wk0rak+Mng0fKjtMAQ==");
            Assert.Equal("admin@contoso.com", MsGraph.FindObjectAsync("alex@contoso.com", adminGuid).Result.Members["userPrincipalName"].Value);
            Assert.Equal("alex@contoso.com", MsGraph.FindObjectAsync("alex@contoso.com", new byte[16]).Result.Members["userPrincipalName"].Value);
        }

        [Fact]
        public void WithoutSignInNothingIsSentOrReported()
        {
            Settings.Default.TokenCacheGraph = null;
            using (Dialogs dialogs = new Dialogs())
            {
                Assert.Empty(GraphUtil.GetDomains().Result);
                Assert.Empty(dialogs.Shown);
            }
            Assert.DoesNotContain("Access token is empty or not valid.", LogText());
        }

        [Fact]
        public void AGatewayPageInsteadOfAGraphErrorIsReported()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            Settings.Default.GraphEndpoint = "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            using (var gateway = new System.Net.HttpListener())
            {
                gateway.Prefixes.Add(Settings.Default.GraphEndpoint);
                gateway.Start();
                gateway.BeginGetContext(r =>
                {
                    var context = gateway.EndGetContext(r);
                    context.Response.StatusCode = 502;
                    using (var page = new StreamWriter(context.Response.OutputStream))
                        page.Write("<html><body>Bad Gateway</body></html>");
                }, null);
                using (new Dialogs())
                    Assert.Empty(MsGraph.InvokeRequestAsync("users").Result);
            }
            Assert.Contains("request failed: users Response: The remote server returned an error: (502) Bad Gateway.", LogText());
        }

        [Fact]
        public void UnknownUserIsReportedWithTheGraphErrorMessage()
        {
            Dialogs dialogs = new Dialogs();
            using (dialogs)
                Assert.Null(MsGraph.GetObjectAsync("users/nobody@contoso.com").Result);
            Assert.Single(dialogs.Shown);
            Assert.Contains("Resource 'nobody@contoso.com' does not exist", LogText());
        }
    }
}
