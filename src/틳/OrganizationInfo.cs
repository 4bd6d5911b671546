/*
 * Plain data holder for an organization's tenant, display name and postal address, with six string
 * properties that other code fills and reads.
 */
namespace 틳
{
    /// <summary>
    /// Each property only reads or writes its own backing field, with no checks, so null and empty
    /// strings are kept exactly as given.
    /// </summary>
    internal class OrganizationInfo
    {
        private string tenant;

        public string Tenant
        {
            get { return this.tenant; }
            set { this.tenant = value; }
        }

        private string displayName;

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }

        private string street;

        public string Street
        {
            get { return this.street; }
            set { this.street = value; }
        }

        private string city;

        public string City
        {
            get { return this.city; }
            set { this.city = value; }
        }

        private string postalCode;

        public string PostalCode
        {
            get { return this.postalCode; }
            set { this.postalCode = value; }
        }

        private string country;

        public string Country
        {
            get { return this.country; }
            set { this.country = value; }
        }
    }
}
