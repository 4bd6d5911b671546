/*
 * Keeps an Exchange calendar-processing setting as a dictionary keyed by property name, filled
 * from a PowerShell object or copied from another instance. Each typed property reads from that
 * dictionary through _GetExistingValue. Each write goes through _SetPropertyValueIfModified, which
 * stores the value and records the key only when the value differs. Several UI properties are
 * views over stored keys: hours over minutes, an inverted work-hours flag, and a three-way booking
 * mode built from two policy flags plus the _isRequestOnly field. The mode decides which recipient
 * array BookingPolicyDelegates uses. Equals reports whether the other instance has any recorded
 * modifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorneTra.Shared.PowershellObjects
{
    public class CalendarProcessing
    {
        // Control auto set property of BookingPerms when setting array properties.
        private bool _isRequestOnly;

        #region CalendarProcessing Public Boolean properties
        public bool EnforceCapacity
        {
            get { return (_GetExistingValue<bool>(Text.English.ENFORCECAPACITY)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ENFORCECAPACITY); }
        }
        public bool AllowRecurringMeetings
        {
            get { return (_GetExistingValue<bool>(Text.English.ALLOWRECURRINGMEETINGS)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ALLOWRECURRINGMEETINGS); }
        }
        public bool AllowConflicts
        {
            get { return (_GetExistingValue<bool>(Text.English.ALLOWCONFLICTS)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ALLOWCONFLICTS); }
        }
        private bool _ScheduleOnlyDuringWorkHours
        {
            get { return (_GetExistingValue<bool>(Text.English.SCHEDULEONLYDURINGWORKHOURS)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.SCHEDULEONLYDURINGWORKHOURS); }
        }
        public bool AllowOutsideWorkHours
        {
            // This inverts the stored flag: setting AllowOutsideWorkHours=true stores false under
            // SCHEDULEONLYDURINGWORKHOURS.
            get { return (!_ScheduleOnlyDuringWorkHours); }
            set { _ScheduleOnlyDuringWorkHours = (!value); }
        }

        public bool ProcessExternalMeetingMessages
        {
            get { return (_GetExistingValue<bool>(Text.English.PROCESSEXTERNALMEETINGMESSAGES)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.PROCESSEXTERNALMEETINGMESSAGES); }
        }
        #endregion

        #region CalendarProcessing Public Numerical properties
        private int _MaximumDurationInMinutes
        {
            get { return (_GetExistingValue<int>(Text.English.MAXIMUMDURATIONINMINUTES)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.MAXIMUMDURATIONINMINUTES); }
        }
        public string MaximumDurationInHoursText
        {
            // Integer division rounds down, so a stored 90 minutes reads as "1".
            get { return ((_MaximumDurationInMinutes / 60).ToString()); }
            // Null or empty stores 0 at once. Any other text is written only when CheckForValidInt
            // accepts it, and otherwise the old value is kept. For example, "3" stores 180
            // minutes.
            set
            {
                // If value is an empty string then set _MaximumDurationInMinutes equal to 0
                if (string.IsNullOrEmpty(value)) { _MaximumDurationInMinutes = 0; return; }

                // If value is not an empty string then run value through integer validation
                if (global::틳.UiHelper.CheckForValidInt(value, 35791394, 0, false))
                {
                    // If value is a valid integer, set property
                    _MaximumDurationInMinutes = 60 * int.Parse(value);
                }
            }
        }

        private int _BookingWindowInDays
        {
            get { return (_GetExistingValue<int>(Text.English.BOOKINGWINDOWINDAYS)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.BOOKINGWINDOWINDAYS); }
        }
        public string BookingWindowInDaysText
        {
            get { return (_BookingWindowInDays.ToString()); }
            // Same pattern as the hours setter, without scaling: "14" stores 14 days, empty stores
            // 0, and rejected text leaves the value unchanged.
            set
            {
                // If value is an empty string then set _BookingWindowInDays equal to 0
                if (string.IsNullOrEmpty(value)) { _BookingWindowInDays = 0; return; }

                // If value is not an empty string then run value through integer validation
                if (global::틳.UiHelper.CheckForValidInt(value, 1080, 0, false))
                {
                    // If value is a valid integer, set property
                    _BookingWindowInDays = int.Parse(value);
                }
            }
        }
        #endregion

        #region CalendarProcessing Public Enumerable properties
        public bool EnforceSchedulingHorizon
        {
            get { return (_GetExistingValue<bool>(Text.English.ENFORCESCHEDULINGHORIZON)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ENFORCESCHEDULINGHORIZON); }
        }
        public bool OrganizerInfo
        {
            get { return (_GetExistingValue<bool>(Text.English.ORGANIZERINFO)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ORGANIZERINFO); }
        }
        public bool AddAdditionalResponse
        {
            get { return (_GetExistingValue<bool>(Text.English.ADDADDITIONALRESPONSE)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ADDADDITIONALRESPONSE); }
        }
        public string AdditionalResponse
        {
            get { return (_GetExistingValue<string>(Text.English.ADDITIONALRESPONSE)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ADDITIONALRESPONSE); }
        }
        #endregion

        #region CalendarProcessing Booking Policy Flags
        /// <summary>
        /// The two policy flags are private and are written only as a pair by the BookingPerms
        /// setter.
        /// </summary>
        private bool _AllBookInPolicy
        {
            get { return (_GetExistingValue<bool>(Text.English.ALLBOOKINPOLICY)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ALLBOOKINPOLICY); }
        }
        private bool _AllRequestInPolicy
        {
            get { return (_GetExistingValue<bool>(Text.English.ALLREQUESTINPOLICY)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.ALLREQUESTINPOLICY); }
        }
        #endregion

        #region CalendarProcessing Array Values
        /*** Array Properties not exposed to UI.  All action goes through BookingPerms/BookingPolicyDelegates ***/
        internal string[] BookInPolicy
        {
            // These arrays are stored as whole values. Replacing one is a modification only if its
            // elements differ in content or order.
            get { return (_GetExistingValue<string[]>(Text.English.BOOKINPOLICY)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.BOOKINPOLICY); }
        }
        internal Shared.PowershellObjects.ADRecipient[] ResourceDelegates
        {
            get { return (_GetExistingValue<ADRecipient[]>(Text.English.RESOURCEDELEGATES)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.RESOURCEDELEGATES); }
        }
        internal string[] RequestInPolicy
        {
            get { return (_GetExistingValue<string[]>(Text.English.REQUESTINPOLICY)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.REQUESTINPOLICY); }
        }
        internal Shared.PowershellObjects.ADRecipient[] RequestOutOfPolicy
        {
            get { return (_GetExistingValue<ADRecipient[]>(Text.English.REQUESTOUTOFPOLICY)); }
            set { _SetPropertyValueIfModified(value, true, Text.English.REQUESTOUTOFPOLICY); }
        }
        #endregion

        #region User-facing public Enumerable booking policy properties
        public string BookingPerms
        {
            get
            {
                // AllBookInPolicy is checked first, so accept-all is reported whatever
                // _isRequestOnly holds.
                if (_AllBookInPolicy){return (Shared.Text.English.ACCEPT_ALL_AUTOMATICALLY);}
                if (_isRequestOnly) { return (Shared.Text.English.REQUEST_ONLY); }
                return (Shared.Text.English.REQUEST_AUTO);
            }
            set
            {
                // Accept-all leaves _isRequestOnly as it was, so delegate reads keep using the
                // array chosen by the last request mode. A value matching none of the three
                // constants is ignored.
                if (value == Shared.Text.English.ACCEPT_ALL_AUTOMATICALLY) { _AllBookInPolicy = true; _AllRequestInPolicy = false; return; }
                if (value == Shared.Text.English.REQUEST_ONLY) { _AllBookInPolicy = false; _AllRequestInPolicy = true; _isRequestOnly = true; return; }
                if (value == Shared.Text.English.REQUEST_AUTO) { _AllBookInPolicy = false; _AllRequestInPolicy = true; _isRequestOnly = false; return; }
            }
        }
        internal Shared.PowershellObjects.ADRecipient[] BookingPolicyDelegates
        {
            get
            {
                // This reads _isRequestOnly even when accept-all is active, so it can return
                // delegates while the mode is accept-all.
                if (_isRequestOnly) { return (ResourceDelegates); }
                return (RequestOutOfPolicy);
            }
            set
            {
                // The target array is chosen from the current BookingPerms, so BookingPerms must
                // be set before the delegates. Under accept-all the assigned array is dropped.
                switch (BookingPerms)
                {
                    case (Shared.Text.English.REQUEST_ONLY): { ResourceDelegates = value; break; }
                    case (Shared.Text.English.REQUEST_AUTO): { RequestOutOfPolicy = value; break; }
                    default: { break; }
                }
            }
        }
        #endregion
        #region Internal Data store
        /// <summary>
        /// Stores every known property by its Exchange name; all typed getters and setters read and
        /// write here.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, object> _CalendarProcessingObject = new System.Collections.Generic.Dictionary<string, object>();
        /// <summary>
        /// Records one entry per accepted change. A key changed twice appears twice, and changing a
        /// value back to its original still leaves entries.
        /// </summary>
        internal System.Collections.Generic.List<string> _CalendarProcessingModifiedProperties = new List<string>();
        #endregion
        #region Private helper functions

        #region Constructors
        /// <summary>
        /// Each key in exchangeAllowedKeys is copied. Missing members are stored as null, and the
        /// two string policy arrays are turned into string arrays. The recipient arrays start as
        /// null. _isRequestOnly becomes true when BookInPolicy has any entry or when
        /// RequestInPolicy is empty. For example, both empty gives true, while BookInPolicy empty
        /// and RequestInPolicy with one entry gives false.
        /// </summary>
        public CalendarProcessing(System.Management.Automation.PSObject psObj)
        {
            // A null source leaves the dictionary empty, so every getter returns its type's
            // default and _isRequestOnly stays false.
            if (psObj == null) { return; }

            // Loop through all the known exchange properties in this object.
            foreach (string propertyKey in exchangeAllowedKeys)
            {
                // The null-conditional returns null when the member is absent, and that null is
                // stored under the key.
                object objValue = psObj.Members[propertyKey]?.Value;
                // Handle the arrays special, to parse input as strings
                if (propertyKey == Text.English.BOOKINPOLICY || propertyKey == Text.English.REQUESTINPOLICY)
                {
                    _CalendarProcessingObject[propertyKey] = _ConvertToTokenArray(objValue);
                }
                else
                {
                    _CalendarProcessingObject[propertyKey] = objValue;
                }
            }
            // The recipient arrays are kept apart from the known keys
            _CalendarProcessingObject[Text.English.RESOURCEDELEGATES] = null;
            // These two keys are not in exchangeAllowedKeys, so they are never read from the
            // PowerShell object.
            _CalendarProcessingObject[Text.English.REQUESTOUTOFPOLICY] = null;
            // Derive the BookingPerms state from the policy arrays
            _isRequestOnly = (BookInPolicy.Count() > 0 || RequestInPolicy.Count() == 0);
        }

        /// <summary>
        /// Copies the dictionary entries, the change list and _isRequestOnly. Array values are
        /// reference types, so both instances point to the same array objects until a setter
        /// replaces one.
        /// </summary>
        public CalendarProcessing(CalendarProcessing cp)
        {
            // Loop through all the known exchange properties in this object.
            foreach (string propertyKey in exchangeAllowedKeys)
            {
                // This indexer read expects every known key to be present in the source. A source
                // built from a null PowerShell object has none of them.
                _CalendarProcessingObject[propertyKey] = cp._CalendarProcessingObject[propertyKey];
            }
            // Handle arrays specifically
            _CalendarProcessingObject[Text.English.RESOURCEDELEGATES] = cp._CalendarProcessingObject[Text.English.RESOURCEDELEGATES];
            // A new list is built so that changes recorded on the copy do not show up in the
            // source's list.
            _CalendarProcessingObject[Text.English.REQUESTOUTOFPOLICY] = cp._CalendarProcessingObject[Text.English.REQUESTOUTOFPOLICY];
            // Make new instance of modified properties to avoid the obvious.
            _CalendarProcessingModifiedProperties = new List<string>(cp._CalendarProcessingModifiedProperties);
            // restore BookingPerms value
            _isRequestOnly = cp._isRequestOnly;
        }
        #endregion

        #region Powershell Property Parsers
        // Dynamic Modifying of CalendarProcessing Object Values

        // General Value Fetcher (object.GetProperty())
        private T _GetExistingValue<T>([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Every call passes the key explicitly, so CallerMemberName only supplies a name when
            // no key is given.
            if ((propertyName != null) && (this._CalendarProcessingObject.ContainsKey(propertyName)))
            {
                return ((T)_CalendarProcessingObject[propertyName]);
            }
            // An absent key yields default(T): false for bool, 0 for int, null for strings and
            // arrays.
            return default(T);
        }

        // Array: String Token Parser
        private string[] _ConvertToTokenArray(object value)
        {
            // The value is expected to be a PSObject wrapping an ArrayList. Each element is turned
            // into text with ToString, keeping its order.
            return (((System.Collections.ArrayList)((System.Management.Automation.PSObject)value).BaseObject).ToArray().Select(x => x.ToString()).ToArray());
        }
        #endregion
        #endregion

        // Change Detection
        private void _SetPropertyValueIfModified(object value, bool validateAsTrueFalse = true, [System.Runtime.CompilerServices.CallerMemberName] string key = null)
        {
            // Every shown caller passes true for validateAsTrueFalse, so only a null key stops the
            // write here.
            if (key==null | !validateAsTrueFalse) { return; }
            // The stored value is read as object, so a missing key compares as null. Assigning
            // null to a missing key therefore records nothing.
            if (_IsValueModified(_GetExistingValue<object>(key), value))
            {
                _CalendarProcessingObject[key] = value;
                // The key is added even if it is already in the list.
                _CalendarProcessingModifiedProperties.Add(key);
            }
        }

        // Detect for changes of all types of source values
        private bool _IsValueModified(object v1, object v2)
        {
            // Handle any Nulls
            if (v1 == null && v2 == null) { return (false); }
            // Exactly one side is null here, which always counts as a change.
            if (v1 == null | v2 == null) { return (true); }

            // Handle floats
            if (v1 is float)
            {
                // Handle nullable floats
                return (!((float?)v1 == (float?)v2));
            }

            // Handle booleans
            if (v1 is bool)
            {
                // This branch assumes the new value is also a bool.
                return (((bool)v1) != ((bool)v2));
            }

            // Handle strings
            if (v1 is string)
            {
                // The comparison is ordinal and case-sensitive, so "Yes" and "yes" count as
                // different.
                return (!String.Equals(((string)v1), ((string)v2)));
            }

            // Handle arrays
            if (v1 is string[])
            {
                // String arrays are compared element by element in order, so a reordered array
                // counts as modified.
                return (!((string[])v1).SequenceEqual((string[])v2));
            }

            // Fall back to value comparison
            return (!Equals(v1, v2));
        }

        // Equality for Unmodified Check
        public override bool Equals(object other)
        {
            // Neither instance's stored values are compared here.
            if ((other == null) || (other.GetType() != GetType())) { return (false); }
            // Any recorded change on the other instance makes it unequal. A fresh copy with an
            // empty list is equal.
            if (((CalendarProcessing)other)._CalendarProcessingModifiedProperties.Count > 0) { return (false); }
            return (true);
        }

        // Exchange properties read from the Powershell object
        internal static readonly string[] exchangeAllowedKeys = new string[]
        {
            Text.English.ADDADDITIONALRESPONSE,
            Text.English.ADDITIONALRESPONSE,
            Text.English.ALLBOOKINPOLICY,
            Text.English.ALLREQUESTINPOLICY,
            Text.English.ALLOWCONFLICTS,
            Text.English.ALLOWRECURRINGMEETINGS,
            Text.English.BOOKINGWINDOWINDAYS,
            Text.English.BOOKINPOLICY,
            Text.English.ENFORCECAPACITY,
            Text.English.ENFORCESCHEDULINGHORIZON,
            Text.English.MAXIMUMDURATIONINMINUTES,
            Text.English.ORGANIZERINFO,
            Text.English.PROCESSEXTERNALMEETINGMESSAGES,
            Text.English.REQUESTINPOLICY,
            Text.English.SCHEDULEONLYDURINGWORKHOURS
        };
    }
}
