using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using System;
using System.Windows.Forms;
using System.Management.Automation;
using Pririza.DorneTra.Properties;
using 튬 = Pririza.DorneTra.UI.Panel_Groups;
using 튎 = Pririza.DorneTra.UserSetupControl;

namespace 틳
{
    [SnapInSettings("{76DD677A-5CC8-4724-827F-FFA9A1006C30}", DisplayName = "Office 365 Snapin for groups", Description = "Allows Office 365 and Exchange Online administration in AD Users & Computers", Vendor = "Pririza A/S")]
    [ExtendsNodeType("{bf967a9c-0de6-11d0-a285-00aa003049e2}")]//bf967a9c-0de6-11d0-a285-00aa003049e2 - groups
    public class GroupSheetExtension : PropertySheetExtension
    {
        private static int instanceCount = 0;

        private static object instanceLock = new object();

        public static int InstanceCount
        {
            get
            {
                return instanceCount;
            }
        }

        private 튺 groups;

        public GroupSheetExtension()
        {
            instanceCount++;
            base.SharedData.Add(new SharedDataItem(a.hz.튊틁()));
        }

        protected override void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
            try
            {
                튧.WindowThread = System.Threading.SynchronizationContext.Current;
                틳 objectData = new 틳(base.SharedData.GetItem(a.hz.튊틁())); this.groups = new 튺(objectData);

                propertyPageCollection.Add(new GroupPropertyPage<튬>(a.hz.튊튋(), this.groups));
            }
            catch (Exception e)
            {
                튧.틳(e, false);
            }
        }

        protected override void OnShutdown(AsyncStatus status)
        {
            base.OnShutdown(status);
            this.groups?.틚();
            lock (GroupSheetExtension.instanceLock)
            {
                instanceCount--;
                if (GroupSheetExtension.instanceCount == 0)
                {
                    Data.Data<튲>.Release(true);
                }
            }
        }
    }

    [SnapInSettings("{76DD677A-5CC8-4724-827F-FFA9A1006C31}", DisplayName = "Office 365 Snapin for contacts", Description = "Allows Office 365 and Exchange Online administration in AD Users & Computers", Vendor = "Pririza A/S")]
    [ExtendsNodeType("{5cb41ed0-0e4c-11d0-a286-00aa003049e2}")]//5cb41ed0-0e4c-11d0-a286-00aa003049e2 - contacts
    public class ContactSheetExtension : PropertySheetExtension
    {
        private static int instanceCount = 0;

        private static object instanceLock = new object();

        public static int InstanceCount
        {
            get
            {
                return instanceCount;
            }
        }

        private 튏 contacts;

        public ContactSheetExtension()
        {
            instanceCount++;
            base.SharedData.Add(new SharedDataItem(a.hz.튊틁()));
        }

        protected override void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
            try
            {
                튧.WindowThread = System.Threading.SynchronizationContext.Current;
                틳 objectData = new 틳(base.SharedData.GetItem(a.hz.튊틁())); this.contacts = new 튏(objectData);

                propertyPageCollection.Add(new ContactPropertyPage<틄>(a.hz.튊튋(), this.contacts));
            }
            catch (Exception e)
            {
                튧.틳(e, false);
            }
        }

        protected override void OnShutdown(AsyncStatus status)
        {
            base.OnShutdown(status);
            this.contacts?.틹();
            lock (ContactSheetExtension.instanceLock)
            {
                instanceCount--;
                if (ContactSheetExtension.instanceCount == 0)
                {
                    Data.Data<튲>.Release(true);
                }
            }
        }
    }

    [SnapInSettings("{76DD677A-5CC8-4724-827F-FFA9A1006C2F}", DisplayName = "Office 365 Snapin for users", Description = "Allows Office 365 and Exchange Online administration in AD Users & Computers", Vendor = "Pririza A/S")]
    [ExtendsNodeType("{bf967aba-0de6-11d0-a285-00aa003049e2}")]//bf967aba-0de6-11d0-a285-00aa003049e2 - users
    public class UserSheetExtension : PropertySheetExtension
    {
        private static int instanceCount = 0;

        private static object instanceLock = new object();

        public static int InstanceCount
        {
            get
            {
                return instanceCount;
            }
        }

        private 튭 users;

        public UserSheetExtension()
        {
            instanceCount++;
            base.SharedData.Add(new SharedDataItem(a.hz.튊틁()));
        }

        protected override void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
            try
            {
                튧.WindowThread = System.Threading.SynchronizationContext.Current;
                틳 objectData = new 틳(base.SharedData.GetItem(a.hz.튊틁())); this.users = new 튭(objectData);

                propertyPageCollection.Add(new UserPropertyPage<튎>(a.hz.튊튋(), this.users));
                propertyPageCollection.Add(new UserPropertyPage<틼>(a.hz.튊튪(), this.users));
            }
            catch (Exception e)
            {
                튧.틳(e, false);
            }
        }

        protected override void OnShutdown(AsyncStatus status)
        {
            base.OnShutdown(status);
            this.users?.튰();
            lock (UserSheetExtension.instanceLock)
            {
                instanceCount--;
                if (UserSheetExtension.instanceCount == 0)
                {
                    Data.Data<튲>.Release(true);
                }
            }
        }
    }
}
