using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Model
{
    // Display names of the Microsoft 365 products (SKU part numbers) and their service plans.
    internal static class SkuNames
    {
        internal static ResourceManager ResourceManager { get; } = new Table();

        private sealed class Table : ResourceManager
        {
            private static readonly Dictionary<string, string> names = new Dictionary<string, string>
            {
                { "ENTERPRISEPACK", "Office 365 E3" },
                { "ENTERPRISEPREMIUM", "Office 365 E5" },
                { "STANDARDPACK", "Office 365 E1" },
                { "SPE_E3", "Microsoft 365 E3" },
                { "SPE_E5", "Microsoft 365 E5" },
                { "EMS", "Enterprise Mobility + Security E3" },
                { "O365_BUSINESS_PREMIUM", "Microsoft 365 Business Standard" },
                { "O365_BUSINESS_ESSENTIALS", "Microsoft 365 Business Basic" },
                { "SPB", "Microsoft 365 Business Premium" },
                { "EXCHANGESTANDARD", "Exchange Online (Plan 1)" },
                { "EXCHANGEENTERPRISE", "Exchange Online (Plan 2)" },
                { "EXCHANGE_S_ENTERPRISE", "Exchange Online (Plan 2)" },
                { "EXCHANGE_S_STANDARD", "Exchange Online (Plan 1)" },
                { "EXCHANGE_ANALYTICS", "Microsoft MyAnalytics" },
                { "SHAREPOINTENTERPRISE", "SharePoint Online (Plan 2)" },
                { "SHAREPOINTSTANDARD", "SharePoint Online (Plan 1)" },
                { "TEAMS1", "Microsoft Teams" },
                { "AAD_PREMIUM", "Azure Active Directory Premium P1" },
                { "INTUNE_A", "Microsoft Intune" },
            };

            public override string GetString(string name) => GetString(name, null);

            public override string GetString(string name, CultureInfo culture) => name != null && names.TryGetValue(name, out string text) ? text : null;
        }
    }
}
