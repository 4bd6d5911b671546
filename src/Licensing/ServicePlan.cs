using System;
using Model;

namespace Licensing
{
    public class ServicePlan : Pririza.DorneTra.IModuleFeature
    {
        public event EventHandler HasExchangeChanged;

        internal ServicePlan(string id, string name, string status)
        {
            this.Id = id;
            this.Name = name;
            this.Status = status;
            this.DisplayName = SkuNames.ResourceManager.GetString(name) ?? name;
            this.Active = status != Strings.DisabledPlanState();
        }

        internal string Id { get; private set; }

        internal string Name { get; private set; }

        internal string Status { get; private set; }

        internal string DisplayName { get; private set; }

        internal bool Active { get; private set; }

        internal bool Enabled
        {
            get { return this.enabled; }
            set
            {
                this.enabled = value;
                if (this.IsExchange)
                    this.HasExchangeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal bool EnabledOnServer { get; set; }

        internal bool IsChanged
        {
            get { return this.EnabledOnServer != this.Enabled; }
        }

        internal bool IsExchange
        {
            get { return this.Name != null && this.Name.StartsWith(Strings.ExchangePlanPrefix()); }
        }

        string Pririza.DorneTra.IModuleFeature.Name => this.Name;

        string Pririza.DorneTra.IModuleFeature.Status => this.Status;

        bool Pririza.DorneTra.IModuleFeature.Active => this.Active;

        bool Pririza.DorneTra.IModuleFeature.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        string Pririza.DorneTra.IModuleFeature.GetDisplayName() { return this.DisplayName; }

        private bool enabled;
    }
}
