/*
 * Holds a recipient's address and type in a string-keyed dictionary and records each key that is
 * set to a differing value. LoadAsync fills both keys either from a PowerShell object or, when
 * there is none, with placeholder values. It must run before either setter is used, because
 * SetValue reads the existing entry directly. Committing sends nothing: for an existing recipient
 * it only clears the change list, and Merge copies another instance's changed entries into this
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Recipients
{
    public class RecipientInfo : DorneTra.Mailbox.ViewModelBase
    {

        
        /// <summary>
        /// Hides the base member; the setter records a change only when the new value differs from
        /// the stored one.
        /// </summary>
        public new string PrimarySmtpAddress
        {
            get => this.GetValue<string>(a.hz.트튐());
            set => this.SetValue(value, true, a.hz.트튐());
        }

        public string RecipientType
        {
            get => this.GetValue<string>(a.hz.틯틲());
            set => this.SetValue(value, true, a.hz.틯틲());
        }

        private bool exists;
        /// <summary>
        /// True only after LoadAsync received non-null output; the placeholder path leaves it
        /// false.
        /// </summary>
        public bool Exists
        {
            get => exists;
            private set => exists = value;
        }

        private bool loadCompleted;

        // Instance Dictionary which contains all the properties of the object. 
        protected Dictionary<string, object> data = new Dictionary<string, object>();

        // Flag indicating whether to update ExchangeItems when reading MembersOf data 
        private bool updateExchangeItems = true;

        // Boolean property indicating whether object properties were changed 
        public bool HasChanged
        {
            get => changes.Count > 0;
        }

        // List of strings holding properties which are being changed 
        protected List<string> changes = new List<string>();

        internal RecipientInfo(string identity, SynchronizationContext context, bool updateExchangeItems) : base(identity, context)
        {
            this.updateExchangeItems = updateExchangeItems;
        }


        /// <summary>
        /// Contains no await, so it finishes synchronously; once a recipient has loaded, later
        /// calls return at once.
        /// </summary>
        internal virtual async Task LoadAsync(PSObject output)
        {
            if (Exists)
                return;

            Exists = output != null;
            if (Exists)
            {
                OnDataLoading();
                // Values are copied directly rather than through SetValue, so loading is not
                // recorded as a change.
                foreach (var prop in loadedProperties)
                {
                    data[prop] = output.Members[prop].Value;
                    OnPropertyChanged(prop);
                }

                OnDataLoaded();
            }
            else
            {
                // With no output, the type key gets one placeholder and the other listed key gets
                // another, so both setters find an entry later.
                foreach (var prop in loadedProperties)
                {
                    this.data[prop] = prop == a.hz.틯틲() ? a.hz.틷틥() : a.hz.틝튼();
                    this.OnPropertyChanged(prop);
                }

                this.data[a.hz.트튐()] = a.hz.틝튼();
                this.data[a.hz.틯틲()] = a.hz.틷틥();
                OnPropertyChanged(a.hz.트튐());
                OnPropertyChanged(a.hz.틯틲());
                OnDataLoaded();
            }
        }

        private void MarkLoaded(ref bool loaded)
        {
            loaded = true;
            if (loadCompleted)
            {
                OnDataLoaded();
            }
        }

        internal async Task CommitAsync()
        {
            // Nothing is written back; an existing recipient just drops its recorded changes,
            // while one that was not found keeps them.
            if (Exists)
            {
                changes.Clear();
            }
        }

        /// <summary>
        /// Copies each key the other instance changed and records it here as well; a key repeated
        /// in its change list is copied and recorded again.
        /// </summary>
        internal void Merge(RecipientInfo updated)
        {
            foreach (var change in updated.changes)
            {
                this.data[change] = updated.data[change];
                this.changes.Add(change);
            }
        }

        /// <summary>
        /// Returns default(T) for a null name or a missing key.
        /// </summary>
        private T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            if (propertyName != null && data.ContainsKey(propertyName))
                return (T)data[propertyName];

            return default(T);
        }

        /// <summary>
        /// Reads data[key] with the indexer, which throws KeyNotFoundException if LoadAsync has not
        /// yet stored that key. A differing value is stored, appended to the change list and
        /// announced.
        /// </summary>
        private void SetValue(object value, bool apply = true, [CallerMemberName] string key = null)
        {
            if (key != null && apply)
            {
                if (IsDifferent(data[key], value))
                {
                    data[key] = value;
                    changes.Add(key);
                    OnPropertyChanged(key);
                }
            }
        }

        /// <summary>
        /// A null on either side always counts as a change; floats, bools and strings compare by
        /// value, string arrays element by element, and anything else by reference.
        /// </summary>
        private bool IsDifferent(object existingValue, object newValue)
        {
            if (existingValue == null || newValue == null)
                return true;
            if (existingValue is float?)
            {
                return (float?)existingValue != (float?)newValue;
            }

            if (existingValue is bool)
            {
                return (bool)existingValue != (bool)newValue;
            }

            if (existingValue is string)
            {
                return (string)existingValue != (string)newValue;
            }

            if (existingValue is string[])
            {
                return !((string[])existingValue).SequenceEqual((string[])newValue);
            }

            return existingValue != newValue;

        }

        /// <summary>
        /// The two keys filled by both branches of LoadAsync.
        /// </summary>
        private static readonly string[] loadedProperties = new string[]
        {
            a.hz.트튐(), a.hz.틯틲()
        };
    }
}
