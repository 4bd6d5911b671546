/*
 * Provides bindable lists of sharing-permission flags and access rights for Windows Forms
 * controls. Each item keeps a key and looks up its display name in a static key-to-name table.
 * ToString returns that name, so bound controls show the display name rather than the key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Management.Automation;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace 틳
{
    public class SharingPermissionFlagList : BindingList<SharingPermissionFlag>
    {
        /// <summary>
        /// With the default isEditor false the list stays empty; with true it gets one flag per
        /// settings entry in dictionary order.
        /// </summary>
        public SharingPermissionFlagList(bool isEditor = false)
        {
            foreach (var x in settings)
            {
                if (isEditor) this.Add(new SharingPermissionFlag(x.Key));
            }
        }
        /// <summary>
        /// The collection initializer calls Add, so a duplicate key would throw while the type
        /// initializes.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<string, string> settings = new System.Collections.Generic.Dictionary<string, string>
        { 
            { a.hz.튊티(),a.hz.튊티() },
            { a.hz.튊튔(),a.hz.튊튔() }, 
            { a.hz.튊튷(),a.hz.튊틉() }
        };
    }
    public class SharingPermissionFlag
    {
        private string flagsValue;
        private string flagsDisplayName;
        public string SharingPermissionFlagsValue { get => flagsValue; private set => flagsValue = value; }
        public string SharingPermissionFlagsDisplayName { get => flagsDisplayName; private set => flagsDisplayName = value; }
        public SharingPermissionFlag(string key)
        {
            SharingPermissionFlagsValue = key;
            // The key must exist in settings, or the dictionary indexer throws
            // KeyNotFoundException.
            SharingPermissionFlagsDisplayName = SharingPermissionFlagList.settings[key];
        }
        public override string ToString()
        {
            return SharingPermissionFlagsDisplayName;
        }
    }

    public class AccessRightList : BindingList<AccessRight>
    {
        /// <summary>
        /// Every entry except one key is added; that key is included only when withNone is true.
        /// </summary>
        public AccessRightList(bool withNone = false)
        {
            foreach (var x in values)
            {
                if (x.Key != a.hz.튊티() | withNone) this.Add(new AccessRight(x.Key));
            }
        }

        internal static readonly System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>
        {
            { a.hz.튊틣(),a.hz.튊틣() },
            { a.hz.튊튝(),a.hz.튊튝() },
            { a.hz.튊팀(),a.hz.튊팀() },
            { a.hz.튊티(),a.hz.튊티() },
            { a.hz.튊튶(),a.hz.튊틲() },
            { a.hz.튊틖(),a.hz.튊틖() },
            { a.hz.튊튖(),a.hz.튊튴() },
            { a.hz.트틳(),a.hz.트틝() },
            { a.hz.트팁(),a.hz.트팁() },
            { a.hz.트팄(),a.hz.트틹() },
            { a.hz.트틆(),a.hz.트튧() }
        };
    }
    public class AccessRight
    {
        private string accessRightValue;
        private string accessRightDisplayName;
        /// <summary>
        /// Both properties are private, so outside code can see only the display name, and only
        /// through ToString.
        /// </summary>
        private string AccessRightValue
        {
            get { return accessRightValue; }
            set { accessRightValue = value; }
        }
        private string AccessRightDisplayName
        {
            get { return accessRightDisplayName; }
            set { accessRightDisplayName = value; }
        }
        public AccessRight(string key)
        {
            AccessRightValue = key;
            // An unknown key throws KeyNotFoundException.
            AccessRightDisplayName = AccessRightList.values[key];
        }
        public override string ToString()
        {
            return AccessRightDisplayName;
        }
    }
}
