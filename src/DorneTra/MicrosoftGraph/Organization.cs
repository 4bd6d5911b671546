/*
 * Works out the tenant name, default domain and verified domain names from the domain list that
 * GraphUtil.GetDomains returns, keeps them in static fields, and copies company details into a
 * CompanyInformation. Each getter returns its cached field and calls RefreshOrganization only when
 * that field is empty. RefreshOrganization fetches the domains once and then fills all three
 * fields in a single pass while holding _lock. All values are static, so every caller in the
 * process shares them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DorneTra.MicrosoftGraph
{
    public class Organization
    {
        private static string Name;
        private static string DefaultDomain;
        private static Collection<PSObject> Domains;
        private static string CompanyAddress;
        private static List<string> VerifiedDomainNames;

        internal const string _objectId = "id";
        internal const string _usageLocation = "usageLocation";
        internal const string _identity = "UserPrincipalName";
        internal const string _externalDirectoryObjectId = "ExternalDirectoryObjectId";
        internal const string _recipientType = "RecipientType";
        internal const string _recipientTypeDetails = "RecipientTypeDetails";
        internal const string _exchangeGuid = "ExchangeGuid";

        public static async Task<string> GetTenant()
        {
            if (string.IsNullOrEmpty(Name))
            {
                await RefreshOrganization();
            }
            return Name;
        }

        public static async Task<string> GetDefaultDomain()
        {
            if (string.IsNullOrEmpty(DefaultDomain))
            {
                await RefreshOrganization();
            }
            return DefaultDomain;
        }

        public static async Task<List<string>> GetVerifiedDomainNames()
        {
            // A null list makes the null-conditional Count null, and the comparison is then false,
            // so a missing cache triggers a refresh just like an empty one.
            if (VerifiedDomainNames?.Count > 0)
            {
                return VerifiedDomainNames;
            }

            await RefreshOrganization();

            // Falls back to an empty list so callers never receive null.
            return VerifiedDomainNames ?? new List<string>();
        }

        private static async Task RefreshOrganization()
        {
            // The fetch happens outside the lock because C# does not allow await inside a lock
            // body, so two callers can both reach this fetch before either stores a result.
            if (Domains == null || Domains.Count == 0)
            {
                Domains = await GraphUtil.GetDomains();
            }

            lock (_lock)
            {
                // Checked again under the lock so that only the first caller rebuilds the fields.
                // Once Name is set, later refreshes leave all three fields as they are.
                if (string.IsNullOrEmpty(Name))
                {
                    VerifiedDomainNames = new List<string>();
                    foreach (var domain in Domains)
                    {
                        // The casts expect each flag member to hold a bool and the name member to
                        // hold a string; a missing member or a value of another type throws here.
                        if ((bool)domain.Members[VerifiedDomain.IsVerified].Value)
                        {
                            VerifiedDomainNames.Add(((string)domain.Members[VerifiedDomain.Name].Value).ToLower());
                        }
                        if ((bool)domain.Members[VerifiedDomain.IsInitial].Value)
                        {
                            // Keeps only the first label of the initial domain, so
                            // "abc.example.com" becomes "abc".
                            Name = ((string)domain.Members[VerifiedDomain.Name].Value).Split('.')[0].ToLower();
                        }
                        if ((bool)domain.Members[VerifiedDomain.IsDefault].Value)
                        {
                            DefaultDomain = ((string)domain.Members[VerifiedDomain.Name].Value).ToLower();
                        }
                    }
                }
            }
        }

        internal static async Task<CompanyInformation> GetCompanyInformation()
        {
            var result = await GraphUtil.GetCompanyInformation();

            if (result == null)
                return null;

            // The ?. yields null for a member that is absent from result, so that property stays
            // null instead of the call throwing.
            return new CompanyInformation
            {
                DisplayName = (string)result.Members[CompanyGraphInformation.DisplayName]?.Value,
                Street = (string)result.Members[CompanyGraphInformation.Street]?.Value,
                City = (string)result.Members[CompanyGraphInformation.City]?.Value,
                PostalCode = (string)result.Members[CompanyGraphInformation.PostalCode]?.Value,
                Country = (string)result.Members[CompanyGraphInformation.Country]?.Value
            };
        }

        static readonly object _lock = new object();
    }
}
