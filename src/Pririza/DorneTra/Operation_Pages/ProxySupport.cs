using System;

namespace Pririza.DorneTra.Operation_Pages
{
    internal static class ProxySupport
    {
        // The Azure AD Connect server is looked for on this machine until another is named.
        internal static string GetDefaultHostName()
        {
            return Environment.MachineName;
        }
    }
}
