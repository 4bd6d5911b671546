using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DorneTra.MicrosoftGraph;
using DorneTra.Stubs.Cloud;
using Microsoft.ManagementConsole;
using Newtonsoft.Json.Linq;
using Pririza.DorneTra;
using Pririza.DorneTra.Directory;
using Pririza.DorneTra.Office365;
using Pririza.DorneTra.Properties;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The user's Office 365 tab bound to the user selection as the property page binds it (behind the licence check),
    // over a temporary copy of the seed directory and the Microsoft 365 stand-in.
    [Collection("Settings")]
    public class UserPageTests : IDisposable
    {
        private const string OU = ",OU=Contoso,DC=contoso,DC=com";
        private readonly string directory = Path.GetTempFileName();
        private readonly string seed = Path.GetTempFileName();
        private static readonly string[] endpoints = { "GraphEndpoint", "ExchangeEndpoint", "LicenseServiceUrl", "LoggingUrl" };
        private readonly object[] saved = endpoints.Select(name => Settings.Default[name]).ToArray();
        private readonly string savedSync = Settings.Default.AutoUpdateProxyAddresses;
        private readonly CloudServer cloud;
        private readonly Form host = Ui.Run(() => new Form());
        private UserCollection users;

        public UserPageTests()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.json"), directory, true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), seed, true);
            DirectoryStore.FilePath = directory;
            DirectoryStore.CurrentAccount = "admin";
            cloud = new CloudServer(seed);
            cloud.Start();
            Settings.Default.CloudVersion = "standard";
            Settings.Default.GraphEndpoint = cloud.BaseUrl + "graph/";
            Settings.Default.ExchangeEndpoint = cloud.BaseUrl + "exo/";
            Settings.Default.LicenseServiceUrl = cloud.BaseUrl + "licence/license";
            Settings.Default.LoggingUrl = cloud.BaseUrl + "licence/logging";
            TokenProvider.Default.GetGraphToken().Wait();
            TokenProvider.Default.GetExoToken().Wait();
            Settings.Default.AutoUpdateProxyAddresses = "Never";
        }

        public void Dispose()
        {
            using (new Dialogs())
                users?.Release();
            Ui.Run(host.Dispose);
            cloud.Dispose();
            ExchangeOnlineService<ExchangeOnline>.SetAccessToken(null);
            for (int i = 0; i < endpoints.Length; i++)
                Settings.Default[endpoints[i]] = saved[i];
            Settings.Default.AutoUpdateProxyAddresses = savedSync;
            File.Delete(directory);
            File.Delete(seed);
        }

        // The selection as Active Directory Users and Computers hands it over: DSOBJECTNAMES with the users' paths.
        private UserCollection Select(params string[] names)
        {
            SharedDataItem item = DsObjectNames.Of(names);
            users = new UserCollection(new 틳.DsObjectNames(item));
            for (int i = 0; i < names.Length; i++)
            {
                RecipientProfile user = users[i];
                Assert.True(SpinWait.SpinUntil(() => user.Licenses.IsLoaded && (user.Photo == null || user.Photo.IsLoaded), 20000));
            }
            Thread.Sleep(300);
            return users;
        }

        // The tab as the property page sets it up on OnInitialize.
        private UserSetupControl Bind(UserCollection selection)
        {
            return Ui.Run(() =>
            {
                UserSetupControl page = new UserSetupControl { Dock = DockStyle.Fill };
                host.Controls.Add(page);
                host.Show();
                page.Users = selection;
                page.DataBind();
                return page;
            });
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        private static TreeNode Node(UserSetupControl page, string licence, string plan = null)
        {
            TreeNode node = Find<TreeView>(page, "treeViewServices").Nodes[licence];
            return plan == null ? node : node.Nodes[plan];
        }

        // Checks a node of the services tree as a click does.
        private static void Click(UserSetupControl page, TreeNode node) => Ui.Run(() =>
        {
            node.Checked = !node.Checked;
            typeof(UserSetupControl).GetMethod("treeViewServices_AfterCheck", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(page, new object[] { node.TreeView, new TreeViewEventArgs(node, TreeViewAction.ByMouse) });
        });

        private static PSObject[] Assigned(string upn) =>
            ((object[])MsGraph.GetObjectAsync("users/" + upn).Result.Members["assignedLicenses"].Value).Cast<PSObject>().ToArray();

        private static string SkuId(string partNumber) => partNumber == "ENTERPRISEPACK" ? "6fd2c87f-b296-42f0-b197-1e91e994b900"
            : partNumber == "EMS" ? "efccb6f7-5641-4e0e-bd10-b4976e1bf68e" : "f245ecc8-75af-4f8e-b61f-27d8114de5f3";

        private void Commit()
        {
            using (var dialogs = new Dialogs())
            {
                System.Threading.Tasks.Task.Run(async () => await users.CommitChanges(false)).Wait();
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void ShowsTheSelectedUser()
        {
            UserSetupControl page = Bind(Select("Adele Vance"));

            Assert.Equal("adele@contoso.com", Find<Label>(page, "LabelUpn").Text);
            Assert.Equal("Adele Vance", Find<Label>(page, "LabelDisplayName").Text);
            Assert.Same(users[0].Photo.Image, Find<PictureBox>(page, "pictureBoxPhoto").Image);
            Assert.NotSame(global::DorneTra.Resources.Resources.photo_placeholder, users[0].Photo.Image);
            Assert.True(Find<Button>(page, "buttonPhoto").Enabled);
            Assert.True(Find<Button>(page, "buttonNewLicense").Enabled);
            Assert.Contains("en-US", Find<ComboBox>(page, "ComboBoxCulture").Items.Cast<System.Globalization.CultureInfo>().Select(c => c.Name));
            // Behind the licence check the status is not worked out: the message keeps the loading text.
            Assert.Equal(users.Status, Find<LinkLabel>(page, "linkLabelMessage").Text);
            Assert.False(users.CanCreate);
        }

        [Fact]
        public void ServicesTreeShowsTheLicencesAndChangesThePlans()
        {
            UserSetupControl page = Bind(Select("Adele Vance"));
            bool changed = false;
            users.DataChanged += (s, e) => changed = true;

            Assert.Equal(new[] { "EMS", "ENTERPRISEPACK", "O365_BUSINESS_PREMIUM" }, Find<TreeView>(page, "treeViewServices").Nodes.Cast<TreeNode>().Select(n => n.Name).OrderBy(n => n));
            Assert.True(Node(page, "ENTERPRISEPACK").Checked);
            Assert.True(Node(page, "ENTERPRISEPACK", "EXCHANGE_S_ENTERPRISE").Checked);
            Assert.False(Node(page, "ENTERPRISEPACK", "TEAMS1").Checked);
            Assert.Null(Node(page, "ENTERPRISEPACK", "EXCHANGE_ANALYTICS"));
            Assert.False(Node(page, "O365_BUSINESS_PREMIUM").Checked);

            Click(page, Node(page, "ENTERPRISEPACK", "TEAMS1"));
            Click(page, Node(page, "EMS"));
            Assert.True(users[0].Licenses["ENTERPRISEPACK"]["TEAMS1"].Enabled);
            Assert.False(users[0].Licenses["EMS"].Enabled);
            Assert.True(SpinWait.SpinUntil(() => changed, 5000));

            Commit();
            PSObject e3 = Assigned("adele@contoso.com").Single();
            Assert.Equal(SkuId("ENTERPRISEPACK"), e3.Members["skuId"].Value);
            Assert.Empty((object[])e3.Members["disabledPlans"].Value);
        }

        [Fact]
        public void NewLicenceAndSetLicencesAreSavedOnCommit()
        {
            UserSetupControl page = Bind(Select("Adele Vance"));

            using (new Dialogs(DialogResult.OK, form => Assert.Equal("New license for Adele Vance", form.Text)))
                Ui.Run(() => Find<Button>(page, "buttonNewLicense").PerformClick());
            Assert.Equal("O365_BUSINESS_PREMIUM", users[0].AssignLicense);
            Assert.True(users[0].Licenses["O365_BUSINESS_PREMIUM"]["EXCHANGE_S_STANDARD"].Enabled);
            // The services tree is rebuilt from the licences after each dialog and after the commit.
            Assert.True(Node(page, "O365_BUSINESS_PREMIUM", "EXCHANGE_S_STANDARD").Checked);
            string units = Node(page, "O365_BUSINESS_PREMIUM").Text;

            using (new Dialogs(DialogResult.OK, form => ((CheckedListBox)form.Controls[0]).SetItemChecked(0, false)))
                Ui.Run(() => Find<Button>(page, "buttonLicense").PerformClick());
            Assert.False(users[0].Licenses["EMS"].Enabled);
            Assert.False(Node(page, "EMS").Checked);

            Commit();
            Assert.True(Ui.WaitFor(() => Node(page, "O365_BUSINESS_PREMIUM").Text != units && Node(page, "O365_BUSINESS_PREMIUM").Checked));
            Assert.Equal(new[] { SkuId("ENTERPRISEPACK"), SkuId("O365_BUSINESS_PREMIUM") }, Assigned("adele@contoso.com").Select(l => (string)l.Members["skuId"].Value).OrderBy(s => s));
        }

        [Fact]
        public void PhotoIsUploadedOnCommitAndTooLargeOneRefused()
        {
            UserSetupControl page = Bind(Select("Megan Bowen"));
            users.SetPhoto(new MemoryStream(new byte[102400]));
            Assert.True(users.Erroneous);
            Assert.True(Ui.WaitFor(() => Find<LinkLabel>(page, "linkLabelMessage").Text == Pririza.DorneTra.Properties.Resources.PhotoTooLarge));
            Assert.False(users[0].Photo.HasChanged);

            MemoryStream jpeg = new MemoryStream();
            new Bitmap(8, 6).Save(jpeg, ImageFormat.Jpeg);
            jpeg.Position = 0;
            users.SetPhoto(jpeg);
            Assert.False(users.Erroneous);
            Assert.Equal(8, users[0].Photo.Image.Width);

            Commit();
            Assert.Equal(jpeg.ToArray(), UserPhoto.GetUserPhotoAsBytes("megan@contoso.com").Result);
        }

        [Fact]
        public void PreferredLanguageIsWrittenToTheDirectory()
        {
            UserSetupControl page = Bind(Select("Alex Wilber"));

            Ui.Run(() => Find<ComboBox>(page, "ComboBoxCulture").SelectedValue = "fr-FR");
            Assert.Equal("fr-FR", users.PreferredLanguage);

            Commit();
            Assert.Equal("fr-FR", new DirectoryEntry("LDAP://dc01.contoso.com/CN=Alex Wilber" + OU).Properties["preferredLanguage"].Value);
        }

        [Fact]
        public void UserTypeCreatesTheMailboxOfAUserNotInTheCloud()
        {
            JObject tree = JObject.Parse(File.ReadAllText(directory));
            JObject nina = (JObject)((JArray)tree["objects"]).Single(o => (string)o["cn"] == "Megan Bowen").DeepClone();
            nina["cn"] = nina["name"] = nina["displayName"] = "Nina Brown";
            nina["distinguishedName"] = "CN=Nina Brown" + OU;
            nina["sAMAccountName"] = "ninab";
            nina["userPrincipalName"] = "ninab@contoso.com";
            nina["objectGUID"] = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            ((JArray)tree["objects"]).Add(nina);
            nina.Remove("mail");
            File.WriteAllText(directory, tree.ToString());
            DirectoryStore.FilePath = directory;
            UserSetupControl page = Bind(Select("Nina Brown"));
            Assert.False(users.Synchronized);

            using (new Dialogs(DialogResult.OK, form => ((ComboBox)form.Controls[0]).SelectedIndex = 1))
                Ui.Run(() => typeof(UserSetupControl).GetMethod("buttonUserType_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty }));

            Assert.True(SpinWait.SpinUntil(() => users[0].ExchangeEnabled, 20000));
            Assert.Equal("SharedMailbox", ExchangeOnline.GetMailboxAsync("ninab@contoso.com").Result.Members["RecipientTypeDetails"].Value);
        }

        [Fact]
        public void SeveralUsersShareTheTab()
        {
            UserSetupControl page = Bind(Select("Adele Vance", "Alex Wilber"));

            Assert.Equal("Multiple", Find<Label>(page, "LabelUpn").Text);
            Assert.False(Find<Button>(page, "buttonNewLicense").Enabled);
            Assert.False(Find<Button>(page, "buttonPhoto").Visible);
            // One unit of Business Premium is left for two users who lack it: greyed and not checkable.
            Assert.Equal(SystemColors.GrayText, Node(page, "O365_BUSINESS_PREMIUM").ForeColor);
            Assert.NotEqual(SystemColors.GrayText, Node(page, "ENTERPRISEPACK").ForeColor);

            Click(page, Node(page, "ENTERPRISEPACK", "TEAMS1"));
            Assert.True(users[1].Licenses["EMS"].Enabled);
            Assert.True(users[1].Licenses["ENTERPRISEPACK"]["TEAMS1"].Enabled);

            Commit();
            Assert.Equal(new[] { SkuId("ENTERPRISEPACK"), SkuId("EMS") }, Assigned("alex@contoso.com").Select(l => (string)l.Members["skuId"].Value).OrderBy(s => s));
            Assert.Empty((object[])Assigned("alex@contoso.com").Single(l => (string)l.Members["skuId"].Value == SkuId("ENTERPRISEPACK")).Members["disabledPlans"].Value);
        }

        [Fact]
        public void AClosedSelectionNoLongerFollowsTheSyncMonitor()
        {
            UserCollection closed = Select("Adele Vance");
            users = null;
            using (new Dialogs())
                closed.Release();
            int changes = 0;
            closed.PropertyChanged += (s, e) => changes += e.PropertyName == "DirSyncText" ? 1 : 0;
            DorneTra.Core.AadSyncMonitor.Default.UpdateGui();
            Thread.Sleep(500);
            Assert.Equal(0, changes);
        }
    }
}
