/*
 * Holds a recipient's values in a string-keyed dictionary, filled from a PowerShell object and a
 * permission query, and records each key set to a differing value so edits can be merged and
 * committed. LoadAsync must run first: it copies the two base properties and then, when the update
 * flag is set, fetches the member-of strings and resolves them into items, keeping that resolved
 * array as the baseline. CommitAsync compares the current items with the baseline, issues an add
 * call for each new item and a remove call for each missing one, then clears the change list and
 * makes the current items the new baseline.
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
    public class MembershipInfo : DorneTra.Mailbox.ViewModelBase
    {
        /// <summary>
        /// Hides the base member of the same name; the setter goes through SetValue, so only a
        /// differing value is recorded as a change.
        /// </summary>
        public new string PrimarySmtpAddress
        {
            get => this.GetValue<string>(a.hz.트튐());
            set => this.SetValue(value, true, a.hz.트튐());
        }

        internal string[] GetMemberOf()
        {
            return this.GetValue<string[]>(a.hz.튒팇());
        }

        internal void SetMemberOf(string[] value)
        {
            this.SetValue(value, true, a.hz.튒팇());
        }

        internal DorneTra.Mailbox.RecipientItem[] GetExchangeItems()
        {
            return this.GetValue<DorneTra.Mailbox.RecipientItem[]>(a.hz.튒튢());
        }


        /// <summary>
        /// Setting the items through here records the key as changed, and that record is what makes
        /// CommitAsync compare and send anything.
        /// </summary>
        internal void SetExchangeItems(DorneTra.Mailbox.RecipientItem[] value)
        {
            this.SetValue(value, true, a.hz.튒튢());
        }

        /// <summary>
        /// Baseline for CommitAsync: the items resolved at load, rebuilt at commit when the update
        /// flag is off, and replaced by the current items after each commit.
        /// </summary>
        private DorneTra.Mailbox.RecipientItem[] originalExchangeItems;

        internal Dictionary<string, object> data = new Dictionary<string, object>();

        // Flag indicating whether to update ExchangeItems when reading MembersOf data 
        private bool updateExchangeItems = true;

        // List of strings holding properties which are being changed 
        internal List<string> changes = new List<string>();

        /// <summary>
        /// Set only by LoadAsync, from whether the PowerShell output was non-null.
        /// </summary>
        private bool exists;

        internal bool GetExists()
        {
            return exists;
        }

        private void SetExists(bool value)
        {
            exists = value;
        }


        // Boolean values indicating whether data have been completely loaded. 
        private bool propertiesLoaded;

        private bool membershipsLoaded;

        /// <summary>
        /// Stays false for an instance built with the update flag off, because the membership stage
        /// then never runs.
        /// </summary>
        internal bool IsFullyLoaded()
        {
            return IsLoaded && propertiesLoaded && membershipsLoaded;
        }


        internal bool HasChanges()
        {
            return changes.Count > 0;
        }

        internal string GetIdentity()
        {
            return this.GetValue<string>(a.hz.트특());
        }

        internal MembershipInfo(string identity, System.Threading.SynchronizationContext context, bool updateExchangeItems) : base(identity, context)
        {
            this.updateExchangeItems = updateExchangeItems;
        }

        internal virtual async Task LoadAsync(PSObject output)
        {
            // A repeat call after a successful load does nothing; after a null output, exists
            // stays false, so a later call with real output still loads.
            if (GetExists())
                return;

            SetExists(output != null);
            if (GetExists())
            {
                OnDataLoading();
                // Both flags are reset before either is marked, so OnDataLoaded fires only after
                // both stages of this load.
                propertiesLoaded = membershipsLoaded = false;

                // Values are written straight into the dictionary rather than through SetValue, so
                // loading is not recorded as a change.
                foreach (var prop in loadedProperties)
                {
                    data[prop] = output.Members[prop].Value;
                    OnPropertyChanged(prop);
                }

                // With the flag on, propertiesLoaded is set now and OnDataLoaded waits for the
                // membership stage; with it off, loading ends here and the baseline stays unset.
                if (updateExchangeItems) MarkLoaded(ref propertiesLoaded);
                else
                {
                    OnDataLoaded();
                    return;
                }

                try
                {
                    string[] strValues = await LoadMemberOfAsync();
                    data.Add(a.hz.튒팇(), strValues);
                    // The same resolved array is kept as the baseline and stored as the current
                    // items, so both start out identical.
                    this.originalExchangeItems = await global::틳.RecipientLookup.ResolveAsync(GetMemberOf());
                    data.Add(a.hz.튒튢(), originalExchangeItems);
                }
                catch (Exception ex)
                {
                    // Any failure is logged with the address and message rather than rethrown, so
                    // the caller's await still completes normally.
                    global::틳.ErrorReporter.LogMessage(a.hz.틷틢() + PrimarySmtpAddress + a.hz.틝틅() + ex.Message);
                }
                finally
                {
                    // Runs on success and on failure; propertiesLoaded is already true, so this
                    // MarkLoaded call always reaches OnDataLoaded.
                    OnPropertyChanged(a.hz.튒팇());
                    MarkLoaded(ref membershipsLoaded);
                }
            }
            else
                OnDataLoaded();
        }

        /// <summary>
        /// Sets the given flag, then calls OnDataLoaded only once both flags are true.
        /// </summary>
        private void MarkLoaded(ref bool loaded)
        {
            loaded = true;
            if (propertiesLoaded && membershipsLoaded)
            {
                OnDataLoaded();
            }
        }

        internal void Merge(MembershipInfo updated)
        {
            foreach (var strChange in updated.changes)
            {
                data[strChange] = updated.data[strChange];
                changes.Add(strChange);
            }
        }


        /// <summary>
        /// Returns one string per permission result, read from a fixed member and sorted with the
        /// default string comparer; results holding "b" and "a" give ["a", "b"]. A null or empty
        /// result gives an empty array.
        /// </summary>
        private async Task<string[]> LoadMemberOfAsync()
        {
            var dn = await global::틳.ExchangeOnline.GetRecipientPermissionsAsync(PrimarySmtpAddress);
            if (dn?.Count > 0)
                return dn.OrderBy(nl => nl.Members[a.hz.튟튻()].Value.ToString()).Select(nl => nl.Members[a.hz.튟튻()].Value.ToString()).ToArray();
            else
                return new string[0];
        }

        /// <summary>
        /// True only when no baseline item shares either the address or the Id; matching on just
        /// one of them counts as already present.
        /// </summary>
        private bool IsNotInOriginal(DorneTra.Mailbox.RecipientItem item) => originalExchangeItems.FirstOrDefault(existing => existing.PrimarySmtpAddress == item.PrimarySmtpAddress) == null &&
            originalExchangeItems.FirstOrDefault(existing => existing.Id == item.Id) == null;

        private bool IsNotInCurrent(DorneTra.Mailbox.RecipientItem item) => GetExchangeItems().FirstOrDefault(existing => existing.PrimarySmtpAddress == item.PrimarySmtpAddress) == null &&
            GetExchangeItems().FirstOrDefault(existing => existing.Id == item.Id) == null;

        internal async Task CommitAsync()
        {
            if (GetExists())
            {
                if (changes.Contains(a.hz.튒튢()))
                {
                    if (!updateExchangeItems)
                    {
                        // With the flag off, LoadAsync never set a baseline, so one is rebuilt
                        // here from a fresh member-of query as unresolved items.
                        this.originalExchangeItems = global::틳.RecipientLookup.ToUnresolvedItems(await LoadMemberOfAsync());
                    }

                    // Both queries are deferred and evaluated in the loops below. Example:
                    // baseline {A, B} and current {B, C} add C and remove A.
                    var toAdd = from item in GetExchangeItems().Where(IsNotInOriginal)
                                select item.Id;
                    var toRemove = from item in this.originalExchangeItems.Where(IsNotInCurrent)
                                   select item.Id;
                    foreach (var add in toAdd)
                    {
                        // Calls run one at a time, with every add before any remove; an exception
                        // stops the rest and leaves the change list and baseline as they were.
                        await global::틳.ExchangeOnline.AddSendAsPermissionAsync(GetIdentity(), add);
                    }

                    foreach (var del in toRemove)
                    {
                        await global::틳.ExchangeOnline.RemoveSendAsPermissionAsync(GetIdentity(), del);
                    }
                }

                changes.Clear();

                // The next diff then starts from the set that was just applied.
                this.originalExchangeItems = this.GetExchangeItems();
            }
        }

        /// <summary>
        /// Returns default(T) for a null name or a missing key; a stored value of another type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        private T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            if (propertyName != null && data.ContainsKey(propertyName))
                return (T)data[propertyName];

            return default(T);
        }

        /// <summary>
        /// With apply false nothing happens. Each differing set appends the key again, so the
        /// change list can hold a key more than once.
        /// </summary>
        private void SetValue(object value, bool apply = true, [CallerMemberName] string key = null)
        {
            if (key != null && apply)
            {
                if (IsDifferent(GetValue<object>(key), value))
                {
                    data[key] = value;
                    changes.Add(key);
                    OnPropertyChanged(key);
                }
            }
        }

        /// <summary>
        /// A null on either side always counts as different. Floats, bools and strings compare by
        /// value, string arrays element by element in order, and anything else, item arrays
        /// included, by reference, so a new array with equal contents still counts as a change.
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

        private static readonly string[] loadedProperties = new string[]
        {
            a.hz.트튐(),a.hz.트특()
        };
    }
}
