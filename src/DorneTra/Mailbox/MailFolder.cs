/*
 * Wraps one mailbox folder and tracks whether it is switched on locally compared with its state on
 * the server. HasChanged compares Enabled with EnabledOnServer to find pending edits. Setting
 * Enabled raises HasExchangeChanged only for folders that pass the HasExchange filter.
 * MailFolderComparer sorts folders case-insensitively by display name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management.Automation.Runspaces;

namespace DorneTra.Mailbox
{
    #region MailFolder

    [Serializable()]
    public class MailFolder
    {
        public event EventHandler HasExchangeChanged;

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Status { get; private set; }
        private List<string> excludeFolders;
        internal string DisplayName { get; private set; }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                    enabled = value;

                // The event fires even when the value is unchanged, and folders that fail the
                // filter never raise it.
                if (HasExchange)
                    HasExchangeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool EnabledOnServer
        {
            get
            {
                return enabledOnServer;
            }
            set
            {
                enabledOnServer = value;
            }
        }

        public bool Active { get; internal set; }        
        internal bool HasChanged
        {
            get
            {
                return (EnabledOnServer != Enabled);
            }
        }

        #region Ctor

        private bool enabled;
        private bool enabledOnServer;

        internal MailFolder(string Id, string Name, string Status)
        {
            this.excludeFolders = new List<string> { "Archive", "Calendar", "Conversation History", "Contacts", "Deleted Items", "\\", "Inbox", "Journal", "Junk Email" };

            this.Id = Id;
            this.Name = Name;
            this.Status = Status;

            // Falls back to the raw name when the resource lookup returns null.
            this.DisplayName = AppResources.GetString(Name) ?? Name;
            // A null name makes the lifted comparison false, so that folder is inactive; a nested
            // name such as "Inbox\Sub" is inactive too.
            Active = this.Status != Resources.Properties.wellKnowFolderName && Name?.IndexOf("\\") < 0;
        }

        internal bool HasExchange
        {
            get
            {
                // Rejects names that start with "Sync Issues" and exact matches from the exclusion
                // list; a null name passes both tests and counts as having Exchange.
                return ((Name?.IndexOf("Sync Issues") != 0) && !excludeFolders.Contains(Name));
            }
        }

        #endregion
    }

    #endregion

    #region MailFolderComparer

    public class MailFolderComparer : IComparer
    {
        #region IComparer members

        public int Compare(Object x, Object y)
        {
            // Both arguments must be MailFolder instances, otherwise the casts throw.
            return (new CaseInsensitiveComparer()).Compare(((MailFolder)x).DisplayName, ((MailFolder)y).DisplayName);
        }

        #endregion
    }

    #endregion
}
