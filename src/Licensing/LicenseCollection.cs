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
        public bool HasExchange
        {
            get
            {
                return this.Any(e => e.HasExchange);
            }
        }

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

        private static Collection<PSObject> SubscribedSkus
        {
            get { return LicenseCollection.subscribedSkus; }
            set { LicenseCollection.subscribedSkus = value; }
        }

        internal LicenseCollection(string e, SynchronizationContext x) : base(e, x)
        {
        }

        internal async Task LoadAsync(IList<object> licenses, IList<object> states, string user)
        {
            this.UserId = user;
            this.AssignedLicenses = licenses;
            this.AssignmentStates = states;
            object obj = LicenseCollection.skuLock;
            bool flag = false;
            try
            {
                Monitor.Enter(obj, ref flag);
                bool flag2 = LicenseCollection.SubscribedSkus == null || LicenseCollection.SubscribedSkus.Count == 0;
                if (flag2)
                {
                    LicenseCollection.SubscribedSkus = OnlineService.GetSubscribedSkus().Result;
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(obj);
                }
            }
            bool flag3 = LicenseCollection.SubscribedSkus != null && LicenseCollection.SubscribedSkus.Count > 0;
            if (flag3)
            {
                this.items.Clear();
                this.items.AddRange(LicenseCollection.SubscribedSkus.Select(new Func<PSObject, License>(this.CreateLicense)));
                this.items.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));
                bool flag4 = this.AssignedLicenses != null;
                if (flag4)
                {
                    this.ApplyAssignedLicenses();
                }
                this.OnDataLoaded();
            }
        }

        private void ApplyAssignedLicenses()
        {
            foreach (object current in this.AssignedLicenses)
            {
                string skuId = this.GetValue<string>(current, Strings.SkuIdMember());
                License license = this.items.SingleOrDefault(l => l.SkuId == skuId);
                if (license != null)
                {
                    license.EnabledOnServer = true;
                    license.Enabled = true;
                    foreach (object current2 in this.AssignmentStates)
                    {
                        string text = this.GetValue<string>(current2, Strings.AssignmentSourceMember());
                        string sku = this.GetValue<string>(current2, Strings.SkuIdMember());
                        bool flag2 = !string.IsNullOrEmpty(text) && sku == license.SkuId && text != this.UserId;
                        if (flag2)
                        {
                            license.AssignedByGroup = true;
                        }
                    }
                    this.EnablePlans(license);
                }
            }
        }

        private void EnablePlans(License e)
        {
            foreach (object current in this.AssignedLicenses)
            {
                bool flag = this.GetValue<string>(current, Strings.SkuIdMember()) == e.SkuId;
                if (flag)
                {
                    List<string> list = (from o in (object[])this.GetValue(current, Strings.DisabledPlansMember())
                                         select o.ToString()).ToList<string>();
                    IEnumerable<ServicePlan> enumerable = from p in this[e.PartNumber]
                                                          select p;
                    using (IEnumerator<ServicePlan> enumerator2 = enumerable.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            ServicePlan plan = enumerator2.Current;
                            bool flag2 = !list.Contains(plan.Id);
                            if (flag2)
                            {
                                plan.EnabledOnServer = true;
                                plan.Enabled = true;
                                plan.HasExchangeChanged += this.Plan_HasExchangeChanged;
                            }
                        }
                    }
                }
            }
        }

        internal async Task SaveAsync(string e)
        {
            bool flag = this.HasChanges;
            if (flag)
            {
                bool flag2 = !string.IsNullOrEmpty(e);
                if (flag2)
                {
                    await OnlineService.SetUsageLocation(this.UserId, e);
                }
                IEnumerable<AssignedLicense> toEnable = from l in this
                                                        where l.Enabled && l.IsChanged
                                                        select new AssignedLicense(l.SkuId, l.DisabledPlans);
                object[] array = new object[toEnable.Count<AssignedLicense>()];
                int num = 0;
                foreach (AssignedLicense assigned in toEnable)
                {
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add(Strings.SkuIdKey(), assigned.SkuId);
                    dictionary.Add(Strings.DisabledPlansKey(), assigned.DisabledPlans);
                    array[num] = dictionary;
                    num++;
                }
                string[] toDisable = (from l in this
                                      where !l.Enabled && l.EnabledOnServer
                                      select l.SkuId).ToArray<string>();
                await OnlineService.AssignLicenses(this.UserId, array, toDisable);
                foreach (License license in this)
                {
                    bool flag3 = license.Enabled && !license.EnabledOnServer;
                    if (flag3)
                    {
                        int consumed = license.ConsumedUnits;
                        license.ConsumedUnits = consumed + 1;
                    }
                    else
                    {
                        bool flag4 = !license.Enabled && license.EnabledOnServer;
                        if (flag4)
                        {
                            int consumed2 = license.ConsumedUnits;
                            license.ConsumedUnits = consumed2 - 1;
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

        internal void CopyFrom(LicenseCollection e)
        {
            foreach (License license in e)
            {
                this[license.PartNumber].Enabled = license.Enabled;
                foreach (ServicePlan plan in license)
                {
                    this[license.PartNumber][plan.Name].Enabled = plan.Enabled;
                }
            }
        }

        private void Plan_HasExchangeChanged(object e, EventArgs x)
        {
            this.OnPropertyChanged(Strings.HasExchangePropertyName());
        }

        internal License this[string e]
        {
            get
            {
                return this.SingleOrDefault(l => l.PartNumber == e);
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

        private T GetValue<T>(object e, string x)
        {
            return (T)this.GetValue(e, x);
        }

        private object GetValue(object e, string x)
        {
            bool flag = e.GetType().Name == Strings.PSObjectTypeName();
            object result;
            if (flag)
            {
                result = ((PSObject)e).Members[x].Value;
            }
            else
            {
                result = e.GetType().GetProperty(x).GetValue(e, null);
            }
            return result;
        }

        private License CreateLicense(PSObject e)
        {
            string text = (string)e.Members[Strings.SkuIdMember()].Value;
            string text2 = (string)e.Members[Strings.PartNumberMember()].Value;
            IList list = (IList)e.Members[Strings.ServicePlansMember()].Value;
            List<ServicePlan> list2 = new List<ServicePlan>();
            int i = 0;
            while (i < list.Count)
            {
                object obj = list[i];
                bool flag = this.GetValue<string>(obj, Strings.PlanTargetMember()).ToLower() == Strings.PlanTargetValue();
                if (flag)
                {
                    string id = this.GetValue<string>(obj, Strings.PlanIdMember());
                    string name = this.GetValue<string>(obj, Strings.PlanNameMember());
                    string text3 = this.GetValue<string>(obj, Strings.PlanStateMember());
                    list2.Add(new ServicePlan(id, name, text3));
                }
                i++;
            }
            list2.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));
            int num = this.GetValue<int>(e.Members[Strings.PrepaidUnitsMember()].Value, Strings.PrimaryUnitsMember());
            int num2 = this.GetValue<int>(e.Members[Strings.PrepaidUnitsMember()].Value, Strings.SecondaryUnitsMember());
            int consumedUnits = (int)e.Members[Strings.ConsumedUnitsMember()].Value;
            return new License(text, text2, num, num2, consumedUnits, list2);
        }

        private static readonly object skuLock = new object();

        private string userId;

        private IList<object> assignedLicenses;

        private IList<object> assignmentStates;

        private List<License> items = new List<License>();

        private static Collection<PSObject> subscribedSkus;
    }
}
