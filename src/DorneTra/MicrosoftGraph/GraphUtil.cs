using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Threading.Tasks;
using Pririza.DorneTra.Office365;

namespace DorneTra.MicrosoftGraph
{
    internal static class GraphUtil
    {
        internal static async Task<Collection<PSObject>> GetDomains()
        {
            return await MsGraph.InvokeRequestAsync("v1.0/domains");
        }

        internal static async Task<PSObject> GetCompanyInformation()
        {
            var results = await MsGraph.InvokeRequestAsync("v1.0/organization");
            return results.FirstOrDefault();
        }

        internal static async Task<Collection<PSObject>> GetUsers(string filter, string[] selectedProperties, string options)
        {
            return await MsGraph.InvokeRequestAsync("v1.0/users?$filter=" + Uri.EscapeDataString(filter)
                                                    + "&$select=" + string.Join(",", selectedProperties) + "&" + options);
        }
    }

    public class User
    {
        public string UserPrincipalName { get; private set; }
        public string DisplayName { get; private set; }
        public string Id { get; private set; }

        internal User(PSObject user)
        {
            UserPrincipalName = (string)user.Members[Nominator.Instance.UserPrincipalName]?.Value;
            DisplayName = (string)user.Members[Nominator.Instance.DisplayName]?.Value;
            Id = (string)user.Members[Nominator.Instance.Id]?.Value;
        }

        internal User(string name)
        {
            UserPrincipalName = name;
            DisplayName = name;
        }
    }

    public class CompanyInformation
    {
        public string DisplayName { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    internal static class VerifiedDomain
    {
        internal const string Name = "id";
        internal const string IsVerified = "isVerified";
        internal const string IsInitial = "isInitial";
        internal const string IsDefault = "isDefault";
    }

    internal static class CompanyGraphInformation
    {
        internal const string DisplayName = "displayName";
        internal const string Street = "street";
        internal const string City = "city";
        internal const string PostalCode = "postalCode";
        internal const string Country = "country";
    }
}
