/*
 * Holds one place's settings as a key-to-value dictionary loaded from a PowerShell object, and
 * records which keys were edited afterwards. The PSObject constructor copies each name in
 * propertyNames straight into values without marking anything changed. The properties read through
 * GetValue and write through SetValue, which stores a value only when HasChanged reports a
 * difference and then appends its key to changedKeys. FloorText, CapacityText and TagsText convert
 * between text and the typed entries behind them.
 */
using System;
using System.Collections;
using System.Linq;
using System.Management.Automation;

using System.Collections.Generic;

namespace 틳
{
    public class PlaceSettings
    {
        /// <summary>
        /// Every property below uses one of these eight names as its dictionary key, and the two
        /// constructors copy exactly these keys.
        /// </summary>
        internal static readonly string[] propertyNames = { a.hz.튊튫(), a.hz.튊팅(), a.hz.튊틸(), a.hz.튊틨(), a.hz.튊튾(), a.hz.튊튢(), a.hz.튊튯(), a.hz.튊틌() };
        internal Dictionary<String, Object> values = new Dictionary<String, Object>();
        /// <summary>
        /// Keys in the order they were changed; a key edited twice appears twice, and Equals treats
        /// any entry here as a difference.
        /// </summary>
        internal List<String> changedKeys = new List<String>();

        /// <summary>
        /// A null psObj leaves values empty, so every getter returns its type's default; a member
        /// missing from psObj is stored as null through the ?. access.
        /// </summary>
        public PlaceSettings(PSObject psObj)
        {
            if (psObj == null)
                return;

            foreach (string propertyName in propertyNames)
            {
                object value = psObj.Members[propertyName]?.Value;
                // The tag entry is flattened into a string array so that HasChanged can compare it
                // element by element.
                if (propertyName == a.hz.튊튯())
                    this.values[propertyName] = this.ToStringArray(value);
                else
                    this.values[propertyName] = value;
            }
        }

        /// <summary>
        /// Expects place to hold an entry for every name in propertyNames, as the PSObject
        /// constructor gives when its object is non-null. Values are copied by reference, so a tag
        /// array is shared, but TagsText always assigns a new array rather than editing one.
        /// </summary>
        public PlaceSettings(PlaceSettings place)
        {
            foreach (string propertyName in propertyNames)
            {
                this.values[propertyName] = place.values[propertyName];
            }
            this.changedKeys = new List<String>(place.changedKeys);
        }

        /// <summary>
        /// Returns default(T) for a key that is not stored, e.g. null for strings and int?.
        /// </summary>
        private T GetValue<T>([System.Runtime.CompilerServices.CallerMemberName] String propertyName = null)
        {
            if (propertyName != null && this.values.ContainsKey(propertyName))
            {
                return (T)this.values[propertyName];
            }

            return default(T);
        }

        private string[] ToStringArray(Object obj)
        {
            if (obj == null)
                return null;

            // Requires a PSObject whose base object is an ArrayList; each element goes through
            // ToString, so a list holding 1 and "x" becomes {"1", "x"}.
            return ((ArrayList)((PSObject)obj).BaseObject).ToArray().Select(x => x.ToString()).ToArray();
        }

        /// <summary>
        /// Every setter in this class passes register as true and an explicit key, so
        /// CallerMemberName does not choose the entry. A value equal to the current one is dropped
        /// and changedKeys stays as it was.
        /// </summary>
        private void SetValue(Object value, Boolean register = true, [System.Runtime.CompilerServices.CallerMemberName] string key = null)
        {
            if (key != null && register && this.HasChanged(this.GetValue<Object>(key), value))
            {
                this.values[key] = value;
                this.changedKeys.Add(key);
            }
        }

        /// <summary>
        /// Picks the comparison by the runtime type of the old value and casts the new one to
        /// match; two nulls count as unchanged, exactly one null as changed. Ints such as floor and
        /// capacity fall through to Equals, so 3 against 3 gives false.
        /// </summary>
        private Boolean HasChanged(Object x, Object y)
        {
            if (x == null && y == null)
            {
                return false;
            }
            if ((x == null) || (y == null))
            {
                return true;
            }
            if (x is float?)
            {
                return ((float?)x) != ((float?)y);
            }
            if (x is Boolean)
            {
                return ((Boolean)x) != ((Boolean)y);
            }
            if (x is string)
            {
                return ((string)x) != ((string)y);
            }
            if (x is string[])
            {
                // Order matters: {"a", "b"} against {"b", "a"} counts as changed.
                return !(((string[])x).SequenceEqual((string[])y));
            }
            return !Equals(x, y);
        }

        /// <summary>
        /// The null and exact-type checks come first, so an instance of a derived type is never
        /// equal; no stored values are compared.
        /// </summary>
        public override bool Equals(Object other)
        {
            if (other == null || other.GetType() != this.GetType())
            {
                return false;
            }
            //위 더티 로직에서 update 관련 값이 변경된 컬럼들을 cache 해 두는데 
            //해당 캐시 값의 size 가 0 이면 동등한 것으로 본다
            if (((PlaceSettings)other).changedKeys.Count > 0)
            {
                return false;
            }
            return true;
        }

        public string Building
        {
            get { return this.GetValue<String>(a.hz.튊팅()); }
            set { this.SetValue(value, true, a.hz.튊팅()); }
        }

        /// <summary>
        /// Reached from outside the class only through FloorText, which converts between text and
        /// this nullable int.
        /// </summary>
        private int? FloorValue
        {
            get { return this.GetValue<int?>(a.hz.튊튾()); }
            set { this.SetValue(value, true, a.hz.튊튾()); }
        }

        public string FloorText
        {
            get
            {
                int? value = this.FloorValue;
                if (value == null) return null;
                return value.ToString();
            }
            set
            {

                // Empty text or the a.hz.튊팇() string clears the floor; other text is stored only
                // when UiHelper.CheckForValidInt accepts it, so rejected input leaves the previous
                // value in place.
                if (String.IsNullOrEmpty(value) || value == a.hz.튊팇())
                    this.FloorValue = null;
                else
                    if (UiHelper.CheckForValidInt(value, Int32.MaxValue, Int32.MinValue, false))
                    this.FloorValue = Int32.Parse(value);

            }
        }

        public Boolean IsWheelChairAccessible
        {
            get { return this.GetValue<Boolean>(a.hz.튊튢()); }
            set { this.SetValue(value, true, a.hz.튊튢()); }
        }

        private int? CapacityValue
        {
            get { return this.GetValue<int?>(a.hz.튊틸()); }
            set { this.SetValue(value, true, a.hz.튊틸()); }
        }

        public string CapacityText
        {
            get
            {
                int? value = this.CapacityValue;
                if (value == null) return null;
                return value.ToString();
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    this.CapacityValue = null;
                else
                if (UiHelper.CheckForValidInt(value, Int32.MaxValue, 0, false))
                    this.CapacityValue = Int32.Parse(value);
            }
        }


        public string AudioDeviceName
        {
            get { return this.GetValue<String>(a.hz.튊튫()); }
            set { this.SetValue(value, true, a.hz.튊튫()); }
        }

        public string VideoDeviceName
        {
            get { return this.GetValue<String>(a.hz.튊틌()); }
            set { this.SetValue(value, true, a.hz.튊틌()); }
        }

        public string DisplayDeviceName
        {
            get { return this.GetValue<String>(a.hz.튊틨()); }
            set { this.SetValue(value, true, a.hz.튊틨()); }
        }

        private string[] TagList
        {
            get { return this.GetValue<string[]>(a.hz.튊튯()); }
            set { this.SetValue(value, true, a.hz.튊튯()); }
        }

        public string TagsText
        {
            get
            {
                // Null here means no tag array is stored, as when the source object had no tag
                // member.
                if (this.TagList == null) return null;
                return String.Join(a.hz.튊튘(), this.TagList);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    // Empty text stores a one-element array holding a.hz.틝튼() rather than null, so
                    // after this the getter no longer returns null.
                    this.TagList = new String[] {a.hz.틝튼()};
                    return;
                }
                
                // Splits on commas without trimming, e.g. "a, b" becomes {"a", " b"}.
                this.TagList = value.Split(',');
            }
        }
    }
}
