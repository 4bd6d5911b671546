/*
 * Turns the tenant's subscribed SKUs into one License per SKU for a single user, marks the
 * licenses and plans that user already holds, and sends local changes back through OnlineService.
 * LoadAsync must run first, because it stores the user id and the assignment data and fills the
 * item list that every other member reads. The SKU list is fetched once into a static cache shared
 * by all instances and guarded by skuLock. Consumed-unit counts live in a static store on License,
 * so every collection showing the same SKU sees one count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Threading;
using System.Threading.Tasks;
using Model;
using DorneTra.Mailbox;

namespace Licensing
{
    public class LicenseCollection : ViewModelBase, IEnumerable<License>, IEnumerable
    {
        /// <summary>
        /// True when any license holds an enabled Exchange plan; an empty collection gives false.
        /// </summary>
        public bool HasExchange
        {
            get
            {
                return this.Any(e => e.HasExchange);
            }
        }

        /// <summary>
        /// SaveAsync reads this first and makes no server call at all when it is false.
        /// </summary>
        internal bool HasChanges
        {
            get
            {
                return this.Any(e => e.IsChanged);
            }
        }

        private string UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private IList<object> AssignedLicenses
        {
            get { return this.assignedLicenses; }
            set { this.assignedLicenses = value; }
        }

        private IList<object> AssignmentStates
        {
            get { return this.assignmentStates; }
            set { this.assignmentStates = value; }
        }

        /// <summary>
        /// Shared by every instance; the first load that finds it null or empty fills it, and later
        /// loads reuse it.
        /// </summary>
        private static Collection<PSObject> SubscribedSkus
        {
            get { return LicenseCollection.subscribedSkus; }
            set { LicenseCollection.subscribedSkus = value; }
        }

        internal LicenseCollection(string identity, SynchronizationContext context) : base(identity, context)
        {
        }

        /// <summary>
        /// Stores the user's data, makes sure the SKU cache is filled, then rebuilds the items from
        /// it. If the cache is still null or empty after the fetch, the items keep their previous
        /// contents and OnDataLoaded is not raised.
        /// </summary>
        internal async Task LoadAsync(IList<object> licenses, IList<object> states, string userId)
        {
            this.UserId = userId;
            this.AssignedLicenses = licenses;
            this.AssignmentStates = states;
            object lockObject = LicenseCollection.skuLock;
            bool lockTaken = false;
            try
            {
                // The lock makes the check and the fetch one step, so a second loader waits and
                // then finds the cache filled instead of fetching again.
                Monitor.Enter(lockObject, ref lockTaken);
                if (LicenseCollection.SubscribedSkus == null || LicenseCollection.SubscribedSkus.Count == 0)
                {
                    LicenseCollection.SubscribedSkus = OnlineService.GetSubscribedSkus().Result;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
            if (LicenseCollection.SubscribedSkus != null && LicenseCollection.SubscribedSkus.Count > 0)
            {
                // Clearing first means a repeated load replaces the licenses instead of appending
                // a second copy of each SKU.
                this.items.Clear();
                this.items.AddRange(LicenseCollection.SubscribedSkus.Select(new Func<PSObject, License>(this.CreateLicense)));
                this.items.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));
                if (this.AssignedLicenses != null)
                {
                    this.ApplyAssignedLicenses();
                }
                this.OnDataLoaded();
            }
        }

        /// <summary>
        /// For each assigned entry, finds the License with the same SkuId; unknown SkuIds are
        /// skipped, and SingleOrDefault throws if two items share a SkuId. Setting both
        /// EnabledOnServer and Enabled keeps IsChanged false right after loading.
        /// </summary>
        private void ApplyAssignedLicenses()
        {
            foreach (object assignedLicense in this.AssignedLicenses)
            {
                string skuId = this.GetValue<string>(assignedLicense, Strings.SkuIdMember());
                License license = this.items.SingleOrDefault(l => l.SkuId == skuId);
                if (license != null)
                {
                    license.EnabledOnServer = true;
                    license.Enabled = true;
                    foreach (object assignmentState in this.AssignmentStates)
                    {
                        string assigningGroupId = this.GetValue<string>(assignmentState, Strings.AssignmentSourceMember());
                        string sku = this.GetValue<string>(assignmentState, Strings.SkuIdMember());
                        // A state whose source is empty, or equal to the user's own id, counts as
                        // a direct assignment. A state with a different source for the same SKU
                        // marks the license as assigned by a group.
                        if (!string.IsNullOrEmpty(assigningGroupId) && sku == license.SkuId && assigningGroupId != this.UserId)
                        {
                            license.AssignedByGroup = true;
                        }
                    }
                    this.EnablePlans(license);
                }
            }
        }

        /// <summary>
        /// Finds the assigned entry for this SKU again and reads its disabled plan ids, which must
        /// be an object array or the cast throws. Every other plan is turned on both locally and on
        /// the server side. For example, plans A, B and C with disabled [B] leave A and C enabled
        /// and B off.
        /// </summary>
        private void EnablePlans(License license)
        {
            foreach (object assignedLicense in this.AssignedLicenses)
            {
                if (this.GetValue<string>(assignedLicense, Strings.SkuIdMember()) == license.SkuId)
                {
                    List<string> disabledPlanIds = (from o in (object[])this.GetValue(assignedLicense, Strings.DisabledPlansMember())
                                         select o.ToString()).ToList<string>();
                    IEnumerable<ServicePlan> plans = from p in this[license.PartNumber]
                                                          select p;
                    using (IEnumerator<ServicePlan> enumerator = plans.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            ServicePlan plan = enumerator.Current;
                            if (!disabledPlanIds.Contains(plan.Id))
                            {
                                plan.EnabledOnServer = true;
                                plan.Enabled = true;
                                // Each load creates new License and ServicePlan objects, so this
                                // handler is attached once per plan object.
                                plan.HasExchangeChanged += this.Plan_HasExchangeChanged;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skips everything when HasChanges is false. Otherwise it sets the usage location if one
        /// is given, then sends the licenses to add and the SKU ids to remove in one call. Only
        /// after that call returns does it adjust counts and copy the local flags to the server
        /// flags, so IsChanged turns false. If a call throws, the server flags stay as they were
        /// and a later save sends the same changes.
        /// </summary>
        internal async Task SaveAsync(string usageLocation)
        {
            if (this.HasChanges)
            {
                if (!string.IsNullOrEmpty(usageLocation))
                {
                    await OnlineService.SetUsageLocation(this.UserId, usageLocation);
                }
                // Also matches licenses already enabled on the server whose plans changed, so such
                // a SKU is sent again with its new disabled-plan list. The query is deferred and
                // runs twice, once for Count and once for the loop.
                IEnumerable<AssignedLicense> toEnable = from l in this
                                                        where l.Enabled && l.IsChanged
                                                        select new AssignedLicense(l.SkuId, l.DisabledPlans);
                object[] addLicenses = new object[toEnable.Count<AssignedLicense>()];
                int index = 0;
                foreach (AssignedLicense assigned in toEnable)
                {
                    // Each entry sent is a dictionary with the SKU id and its disabled-plan array
                    // under the two keys.
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add(Strings.SkuIdKey(), assigned.SkuId);
                    dictionary.Add(Strings.DisabledPlansKey(), assigned.DisabledPlans);
                    addLicenses[index] = dictionary;
                    index++;
                }
                string[] toDisable = (from l in this
                                      where !l.Enabled && l.EnabledOnServer
                                      select l.SkuId).ToArray<string>();
                await OnlineService.AssignLicenses(this.UserId, addLicenses, toDisable);
                foreach (License license in this)
                {
                    // Counts change only when the license itself flips. Example: with 10 total and
                    // 7 consumed, a newly enabled license gives 8 consumed and 2 available. A
                    // license that was on before and is still on, with only plan changes, leaves
                    // the count alone.
                    if (license.Enabled && !license.EnabledOnServer)
                    {
                        license.ConsumedUnits++;
                    }
                    else
                    {
                        if (!license.Enabled && license.EnabledOnServer)
                        {
                            license.ConsumedUnits--;
                        }
                    }
                    license.EnabledOnServer = license.Enabled;
                    foreach (ServicePlan plan in license)
                    {
                        plan.EnabledOnServer = plan.Enabled;
                    }
                }
                this.OnDataLoaded();
            }
        }

        /// <summary>
        /// Copies only the Enabled flags, matched by part number and plan name, so the copied
        /// choices show as changes for SaveAsync. Both collections must hold the same part numbers
        /// and plan names; a missing one gives null from an indexer, and the assignment throws.
        /// </summary>
        internal void CopyFrom(LicenseCollection source)
        {
            foreach (License license in source)
            {
                this[license.PartNumber].Enabled = license.Enabled;
                foreach (ServicePlan plan in license)
                {
                    this[license.PartNumber][plan.Name].Enabled = plan.Enabled;
                }
            }
        }

        /// <summary>
        /// Passes a plan's Exchange change on as a HasExchange property change, so bound views read
        /// it again.
        /// </summary>
        private void Plan_HasExchangeChanged(object sender, EventArgs args)
        {
            this.OnPropertyChanged(Strings.HasExchangePropertyName());
        }

        /// <summary>
        /// Gives null when no license matches, and throws when two share the part number.
        /// </summary>
        internal License this[string partNumber]
        {
            get
            {
                return this.SingleOrDefault(l => l.PartNumber == partNumber);
            }
        }

        public IEnumerator<License> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        private T GetValue<T>(object item, string memberName)
        {
            return (T)this.GetValue(item, memberName);
        }

        /// <summary>
        /// Reads a member the same way from PowerShell objects, found by type name, and from plain
        /// objects through reflection on a public property.
        /// </summary>
        private object GetValue(object item, string memberName)
        {
            bool isPSObject = item.GetType().Name == Strings.PSObjectTypeName();
            object result;
            if (isPSObject)
            {
                result = ((PSObject)item).Members[memberName].Value;
            }
            else
            {
                result = item.GetType().GetProperty(memberName).GetValue(item, null);
            }
            return result;
        }

        /// <summary>
        /// Keeps only the service plans whose target, lowercased, equals the expected value, and
        /// sorts them by display name. The consumed count read here is stored only when no License
        /// for this SkuId was built before.
        /// </summary>
        private License CreateLicense(PSObject sku)
        {
            string skuId = (string)sku.Members[Strings.SkuIdMember()].Value;
            string partNumber = (string)sku.Members[Strings.PartNumberMember()].Value;
            IList servicePlans = (IList)sku.Members[Strings.ServicePlansMember()].Value;
            List<ServicePlan> plans = new List<ServicePlan>();
            int i = 0;
            while (i < servicePlans.Count)
            {
                object servicePlan = servicePlans[i];
                if (this.GetValue<string>(servicePlan, Strings.PlanTargetMember()).ToLower() == Strings.PlanTargetValue())
                {
                    string id = this.GetValue<string>(servicePlan, Strings.PlanIdMember());
                    string name = this.GetValue<string>(servicePlan, Strings.PlanNameMember());
                    string status = this.GetValue<string>(servicePlan, Strings.PlanStateMember());
                    plans.Add(new ServicePlan(id, name, status));
                }
                i++;
            }
            plans.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));
            // The prepaid-units member is itself an object, so its primary and secondary counts
            // are read through GetValue as well.
            int prepaidUnits = this.GetValue<int>(sku.Members[Strings.PrepaidUnitsMember()].Value, Strings.PrimaryUnitsMember());
            int additionalUnits = this.GetValue<int>(sku.Members[Strings.PrepaidUnitsMember()].Value, Strings.SecondaryUnitsMember());
            int consumedUnits = (int)sku.Members[Strings.ConsumedUnitsMember()].Value;
            return new License(skuId, partNumber, prepaidUnits, additionalUnits, consumedUnits, plans);
        }

        private static readonly object skuLock = new object();

        private string userId;

        private IList<object> assignedLicenses;

        private IList<object> assignmentStates;

        private List<License> items = new List<License>();

        private static Collection<PSObject> subscribedSkus;
    }
}
