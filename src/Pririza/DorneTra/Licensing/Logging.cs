using System;
using System.Threading.Tasks;
using DorneTra.MicrosoftGraph;
using 틳;

namespace Pririza.DorneTra.Licensing
{
    internal static class Logging
    {
        // The company details of the tenant, which the licence service asks for.
        internal static async Task<OrganizationInfo> PopulateRequestBodyWithDetails()
        {
            try
            {
                var company = await Organization.GetCompanyInformation();
                if (company == null)
                {
                    return null;
                }
                return new OrganizationInfo
                {
                    DisplayName = company.DisplayName,
                    Street = company.Street,
                    City = company.City,
                    PostalCode = company.PostalCode,
                    Country = company.Country
                };
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e, true);
                return null;
            }
        }
    }
}
