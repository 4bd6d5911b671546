using Pririza.DorneTra.Utils;
using System.ComponentModel;

namespace DorneTra.Core
{
    public class CalendarAce
    {
        // Get or set the identity of the delegate.
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        private string displayName;

        // Get or set the SMTP address of the delegate.
        public string RecipientPrincipal
        {
            get { return recipientPrincipal; }
            set { recipientPrincipal = value; }
        }
        private string recipientPrincipal;

        public string AccessRights
        {
            get { return accessRights; }
            set {
                accessRights = accessRightsFriendlyName = value;
                string friendly;
                if (global::틳.AccessRightList.values.TryGetValue(accessRights, out friendly)) accessRightsFriendlyName = friendly;
                
            }
        }
        private string accessRights;
        private string accessRightsFriendlyName;
        public string AccessRightsFriendlyName
        {
            get { return accessRightsFriendlyName; }
            private set { accessRightsFriendlyName = value; }
        }
        
        // note dependency: AccessRights
        public string SharingPermissionFlags
        {
            get { return sharingPermissionFlags; }
            set {
                sharingPermissionFlags = sharingPermissionFlagsName = value;
                string friendly;
                if (sharingPermissionFlags != null && global::틳.SharingPermissionFlagList.settings.TryGetValue(sharingPermissionFlags, out friendly)) sharingPermissionFlagsName = friendly;
            }
        }

        private string sharingPermissionFlags;
        private string sharingPermissionFlagsName; 
        public string SharingPermissionFlagsName
        {
            get { return sharingPermissionFlagsName; }
            private set { sharingPermissionFlagsName = value; }
        }

        public CalendarAce() { }

        public CalendarAce(CalendarAce calendarACE)
        {
            DisplayName = calendarACE.DisplayName;
            RecipientPrincipal = calendarACE.RecipientPrincipal;
            AccessRights = calendarACE.AccessRights;
            SharingPermissionFlags = calendarACE.SharingPermissionFlags;
        }

        public  CalendarAce(string aceName,  string acePrincipal,  string aceAccess, string sharingPermissionFlags = null)
        {
            DisplayName = aceName;
            RecipientPrincipal = acePrincipal == null ? aceName : acePrincipal;
            AccessRights = aceAccess;
            SharingPermissionFlags = aceAccess.ToLower() != UiText.sharingAccessRight ? null : sharingPermissionFlags == null ? UiText.defaultSharingPermissionFlags : sharingPermissionFlags;
        }
    }

    public class CalendarAceCollection : BindingList<CalendarAce>
    {
        public CalendarAceCollection() { }
        public CalendarAceCollection(CalendarAceCollection calendarACECollection)
        {
            foreach (CalendarAce calendarACE in calendarACECollection)
            {
                Add(new CalendarAce(calendarACE));
            }
        }

        // The access list as the selection's array properties hand it on.
        public static implicit operator CalendarAce[](CalendarAceCollection collection) => collection == null ? null : System.Linq.Enumerable.ToArray(collection);

        public static implicit operator CalendarAceCollection(CalendarAce[] aces)
        {
            CalendarAceCollection collection = new CalendarAceCollection();
            foreach (CalendarAce ace in aces ?? new CalendarAce[0])
                collection.Add(ace);
            return collection;
        }
    }
}
