/*
 * A License is the list of its service plans plus two flags: Enabled holds the local choice and
 * EnabledOnServer holds the saved state. IsChanged and DisabledPlans are worked out from how these
 * flags and the plans' own flags differ. Consumed units sit in a static dictionary keyed by SkuId,
 * so every License object for one SKU shares one count. The first object built for a SKU sets that
 * count. The class also exposes itself through explicit interface members for name, display name,
 * available units, status and enabled state.
 */
using System.Collections.Generic;
using System.Linq;
using Licensing;

namespace Model
{
    public class License : List<ServicePlan>, Pririza.DorneTra.IModule
    {
        internal License(string skuId, string partNumber, int prepaidUnits, int additionalUnits, int consumedUnits, IEnumerable<ServicePlan> plans)
        {
            this.SkuId = skuId;
            this.PartNumber = partNumber;
            this.PrepaidUnits = prepaidUnits;
            this.AdditionalUnits = additionalUnits;
            // Locked because collections on different threads may build licenses at once. The
            // first count for a SKU is kept, and later loads do not overwrite it.
            lock (License.consumedUnitsBySku)
            {
                if (!License.consumedUnitsBySku.ContainsKey(this.SkuId))
                {
                    License.consumedUnitsBySku.Add(this.SkuId, consumedUnits);
                }
            }
            base.AddRange(plans);
            // Uses the resource text for the part number, or the part number itself when there is
            // none.
            this.DisplayName = SkuNames.ResourceManager.GetString(this.PartNumber) ?? this.PartNumber;
        }

        internal string SkuId
        {
            get { return this.skuId; }
            private set { this.skuId = value; }
        }

        internal string PartNumber
        {
            get { return this.partNumber; }
            private set { this.partNumber = value; }
        }

        internal bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        internal bool EnabledOnServer
        {
            get { return this.enabledOnServer; }
            set { this.enabledOnServer = value; }
        }

        private int PrepaidUnits
        {
            get { return this.prepaidUnits; }
            set { this.prepaidUnits = value; }
        }

        private int AdditionalUnits
        {
            get { return this.additionalUnits; }
            set { this.additionalUnits = value; }
        }

        internal bool AssignedByGroup
        {
            get { return this.assignedByGroup; }
            set { this.assignedByGroup = value; }
        }

        internal string DisplayName
        {
            get { return this.displayName; }
            private set { this.displayName = value; }
        }

        internal int ConsumedUnits
        {
            get { return License.consumedUnitsBySku[this.SkuId]; }
            set { License.consumedUnitsBySku[this.SkuId] = value; }
        }

        internal int TotalUnits
        {
            get { return this.PrepaidUnits + this.AdditionalUnits; }
        }

        /// <summary>
        /// Example: 25 prepaid plus 5 additional make 30 total, and 28 consumed leaves 2. Nothing
        /// clamps the result, so it goes negative when more are consumed than exist.
        /// </summary>
        internal int AvailableUnits
        {
            get { return this.TotalUnits - this.ConsumedUnits; }
        }

        internal bool HasExchange
        {
            get { return this.Any(p => p.Enabled && p.IsExchange); }
        }

        /// <summary>
        /// A flipped license flag alone counts as a change. When the two flags match, the license
        /// counts as changed only if one of its plans changed.
        /// </summary>
        internal bool IsChanged
        {
            get
            {
                if (this.Enabled == this.EnabledOnServer)
                {
                    return this.Any(p => p.IsChanged);
                }
                return true;
            }
        }

        /// <summary>
        /// Example: A is active and enabled, B is active and disabled, C is inactive and disabled;
        /// this returns ["B"]. A disabled license returns an empty array.
        /// </summary>
        internal string[] DisabledPlans
        {
            get
            {
                if (!this.Enabled)
                {
                    return new string[0];
                }
                return this.Where(p => p.Active && !p.Enabled).Select(p => p.Id).ToArray();
            }
        }

        internal ServicePlan this[string name]
        {
            get { return this.SingleOrDefault(p => p.Name == name); }
        }

        string Pririza.DorneTra.IModule.GetName() { return this.PartNumber; }

        string Pririza.DorneTra.IModule.GetDisplayName() { return this.DisplayName; }

        int Pririza.DorneTra.IModule.GetAvailableUnits() { return this.AvailableUnits; }

        /// <summary>
        /// A group assignment both adds this suffix to the status and reports the license as
        /// blocked.
        /// </summary>
        string Pririza.DorneTra.IModule.GetStatus() { return this.AssignedByGroup ? ", assigned by a group" : string.Empty; }

        bool Pririza.DorneTra.IModule.IsEnabled() { return this.Enabled; }

        bool Pririza.DorneTra.IModule.IsBlocked() { return this.AssignedByGroup; }

        void Pririza.DorneTra.IModule.SetEnabled(bool enabled) { this.Enabled = enabled; }

        private string skuId;
        private string partNumber;
        private bool enabled;
        private bool enabledOnServer;
        private int prepaidUnits;
        private int additionalUnits;
        private bool assignedByGroup;
        private string displayName;

        private static Dictionary<string, int> consumedUnitsBySku = new Dictionary<string, int>();
    }
}
