using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorneTra.Stubs.Cloud;
using Microsoft.ManagementConsole.Advanced;
using Pririza.DorneTra;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The three sheet extensions as MMC opens them for the objects that Active Directory Users and Computers selected,
    // over a temporary copy of the seed directory and the Microsoft 365 stand-in.
    [Collection("Settings")]
    public class StartTests : IDisposable
    {
        private readonly string directory = Path.GetTempFileName();
        private readonly string seed = Path.GetTempFileName();
        private readonly SavedSettings saved = new SavedSettings("GraphEndpoint", "ExchangeEndpoint", "LicenseServiceUrl", "LoggingUrl", "Expires", "AutoUpdateProxyAddresses");
        private readonly CloudServer cloud;

        public StartTests()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.json"), directory, true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            DirectoryStore.FilePath = directory;
            DirectoryStore.CurrentAccount = "admin";
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
            Settings.Default.LicenseServiceUrl = cloud.BaseUrl + "licence/license";
            Settings.Default.LoggingUrl = cloud.BaseUrl + "licence/logging";
            Settings.Default.Expires = "";
            Settings.Default.AutoUpdateProxyAddresses = "Never";
            TokenProvider.Default.GetGraphToken().Wait();
            TokenProvider.Default.GetExoToken().Wait();
        }

        public void Dispose()
        {
            cloud.Dispose();
            틺<튉>.틝((string)null);
            saved.Dispose();
            File.Delete(directory);
            File.Delete(seed);
        }

        // Opens the sheet of the extension registered for the node type, as MMC does, and closes it again.
        private static string[] Open(string nodeType, params string[] names)
        {
            var data = new Dictionary<string, byte[]> { { "DsObjectNames", DsObjectNames.Of(names).GetData() } };
            using (new Dialogs())
            {
                return Ui.Run(() =>
                {
                    PropertySheet sheet = PropertySheet.Open(typeof(UserSheetExtension).Assembly, new Guid(nodeType), "Properties", data);
                    string[] tabs = sheet.Pages.Select(p => p.Title + (p.Control.Enabled ? "" : " (disabled)")).ToArray();
                    sheet.Close();
                    sheet.Dispose();
                    return tabs;
                });
            }
        }

        [Fact]
        public void SheetsOpenWithTheirTabsAndThePagesDisabledWithoutALicence()
        {
            Assert.Equal(new[] { "Office 365 (disabled)", "Mailbox (disabled)" }, Open("bf967aba-0de6-11d0-a285-00aa003049e2", "Adele Vance"));
            Assert.Equal(new[] { "Office 365 (disabled)", "Mailbox (disabled)" }, Open("bf967aba-0de6-11d0-a285-00aa003049e2", "Adele Vance", "Alex Wilber"));
            Assert.Equal(new[] { "Office 365 (disabled)" }, Open("bf967a9c-0de6-11d0-a285-00aa003049e2", "Marketing"));
            Assert.Equal(new[] { "Office 365 (disabled)" }, Open("5cb41ed0-0e4c-11d0-a286-00aa003049e2", "Patti Fernandez"));
            Assert.Equal(0, UserSheetExtension.InstanceCount + GroupSheetExtension.InstanceCount + ContactSheetExtension.InstanceCount);
        }
    }
}
