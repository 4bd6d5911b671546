/*
 * Registers three MMC property sheet extensions that add pages to the node types named in their
 * ExtendsNodeType attributes. Each constructor raises a per-class static instance count and
 * registers a shared data item; OnAddPropertyPages wraps that item's data in DsObjectNames, builds
 * the selection from it and adds its pages. OnShutdown releases the selection and lowers the
 * count, and when a class's count reaches zero the AdSyncConnector data is released. The pages
 * read InstanceCount to decide whether OK is closing the last sheet of that kind.
 */
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using System;
using System.Windows.Forms;
using System.Management.Automation;
using Pririza.DorneTra.Properties;
using Pririza.DorneTra;
using Pririza.DorneTra.UI;

namespace 틳
{
    [SnapInSettings("{76DD677A-5CC8-4724-827F-FFA9A1006C30}", DisplayName = "Office 365 Snapin for groups", Description = "Allows Office 365 and Exchange Online administration in AD Users & Computers", Vendor = "Pririza A/S")]
    [ExtendsNodeType("{bf967a9c-0de6-11d0-a285-00aa003049e2}")]//bf967a9c-0de6-11d0-a285-00aa003049e2 - groups
    public class GroupSheetExtension : PropertySheetExtension
    {
        /// <summary>
        /// Counts live group sheet extensions; raised in the constructor, lowered in OnShutdown,
        /// and read by GroupPropertyPage through InstanceCount.
        /// </summary>
        private static int instanceCount = 0;

        /// <summary>
        /// Holds the decrement and the zero test together so each shutdown sees the count it just
        /// lowered.
        /// </summary>
        private static object instanceLock = new object();

        public static int InstanceCount
        {
            get
            {
                return instanceCount;
            }
        }

        private GroupSelection groups;

        public GroupSheetExtension()
        {
            instanceCount++;
            // Registered here so that OnAddPropertyPages can fetch the item by the same key.
            base.SharedData.Add(new SharedDataItem(a.hz.튊틁()));
        }

        protected override void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
            try
            {
                // Records the synchronization context of the thread adding pages for ErrorReporter
                // to use.
                ErrorReporter.WindowThread = System.Threading.SynchronizationContext.Current;
                // The selection is built from the object names in the shared data and kept in a
                // field so OnShutdown can release it.
                DsObjectNames objectData = new DsObjectNames(base.SharedData.GetItem(a.hz.튊틁())); this.groups = new GroupSelection(objectData);

                propertyPageCollection.Add(new GroupPropertyPage<Panel_Groups>(a.hz.튊튋(), this.groups));
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e, false);
            }
        }

        protected override void OnShutdown(AsyncStatus status)
        {
            base.OnShutdown(status);
            // The ?. is needed because the field stays null if OnAddPropertyPages never ran or
            // threw before assigning it.
            this.groups?.Release();
            lock (GroupSheetExtension.instanceLock)
            {
                instanceCount--;
                if (GroupSheetExtension.instanceCount == 0)
                {
                    // Only this class's count is checked; the contact and user classes keep
                    // separate counts and each releases the connector data on its own zero.
                    Data.Data<AdSyncConnector>.Release(true);
                }
            }
        }
    }

    [SnapInSettings("{76DD677A-5CC8-4724-827F-FFA9A1006C31}", DisplayName = "Office 365 Snapin for contacts", Description = "Allows Office 365 and Exchange Online administration in AD Users & Computers", Vendor = "Pririza A/S")]
    [ExtendsNodeType("{5cb41ed0-0e4c-11d0-a286-00aa003049e2}")]//5cb41ed0-0e4c-11d0-a286-00aa003049e2 - contacts
    public class ContactSheetExtension : PropertySheetExtension
    {
        /// <summary>
        /// Counted separately from the group and user extensions and read by ContactPropertyPage
        /// when saving.
        /// </summary>
        private static int instanceCount = 0;

        private static object instanceLock = new object();

        public static int InstanceCount
        {
            get
            {
                return instanceCount;
            }
        }

        private ContactSelection contacts;

        public ContactSheetExtension()
        {
            instanceCount++;
            base.SharedData.Add(new SharedDataItem(a.hz.튊틁()));
        }

        protected override void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
            try
            {
                ErrorReporter.WindowThread = System.Threading.SynchronizationContext.Current;
                DsObjectNames objectData = new DsObjectNames(base.SharedData.GetItem(a.hz.튊틁())); this.contacts = new ContactSelection(objectData);

                // The selection built just before is the one the page binds to and commits.
                propertyPageCollection.Add(new ContactPropertyPage<ContactPageControl>(a.hz.튊튋(), this.contacts));
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e, false);
            }
        }

        protected override void OnShutdown(AsyncStatus status)
        {
            base.OnShutdown(status);
            this.contacts?.Release();
            lock (ContactSheetExtension.instanceLock)
            {
                instanceCount--;
                if (ContactSheetExtension.instanceCount == 0)
                {
                    Data.Data<AdSyncConnector>.Release(true);
                }
            }
        }
    }

    [SnapInSettings("{76DD677A-5CC8-4724-827F-FFA9A1006C2F}", DisplayName = "Office 365 Snapin for users", Description = "Allows Office 365 and Exchange Online administration in AD Users & Computers", Vendor = "Pririza A/S")]
    [ExtendsNodeType("{bf967aba-0de6-11d0-a285-00aa003049e2}")]//bf967aba-0de6-11d0-a285-00aa003049e2 - users
    public class UserSheetExtension : PropertySheetExtension
    {
        /// <summary>
        /// Counted separately from the other two extensions and read by UserPropertyPage when
        /// saving.
        /// </summary>
        private static int instanceCount = 0;

        private static object instanceLock = new object();

        public static int InstanceCount
        {
            get
            {
                return instanceCount;
            }
        }

        private UserCollection users;

        public UserSheetExtension()
        {
            instanceCount++;
            base.SharedData.Add(new SharedDataItem(a.hz.튊틁()));
        }

        protected override void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
            try
            {
                ErrorReporter.WindowThread = System.Threading.SynchronizationContext.Current;
                DsObjectNames objectData = new DsObjectNames(base.SharedData.GetItem(a.hz.튊틁())); this.users = new UserCollection(objectData);

                propertyPageCollection.Add(new UserPropertyPage<UserSetupControl>(a.hz.튊튋(), this.users));
                // This second page shares the same UserCollection as the first, so both pages bind
                // to and commit the same objects.
                propertyPageCollection.Add(new UserPropertyPage<MailboxPage>(a.hz.튊튪(), this.users));
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e, false);
            }
        }

        protected override void OnShutdown(AsyncStatus status)
        {
            base.OnShutdown(status);
            this.users?.Release();
            lock (UserSheetExtension.instanceLock)
            {
                instanceCount--;
                if (UserSheetExtension.instanceCount == 0)
                {
                    Data.Data<AdSyncConnector>.Release(true);
                }
            }
        }
    }
}
