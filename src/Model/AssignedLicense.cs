/*
 * A serializable pair of a SKU id and the plan ids to turn off, built by SaveAsync for each
 * enabled license that changed.
 */
using System;

namespace Model
{
    [Serializable]
    public class AssignedLicense
    {
        public string SkuId
        {
            get
            {
                return this.skuId;
            }
            set
            {
                this.skuId = value;
            }
        }

        public string[] DisabledPlans
        {
            get
            {
                return disabledPlans;
            }
            set
            {
                disabledPlans = value;
            }
        }

        public AssignedLicense(string skuId, string[] disabledPlans)
        {
            this.SkuId = skuId;
            this.DisabledPlans = disabledPlans;
        }

        private string skuId;

        private string[] disabledPlans;
    }
}
