using System;
using DorneTra.MicrosoftGraph;

namespace Pririza.DorneTra.Licensing
{
    internal static class SystemInfo
    {
        internal static DateTime GetCurrentDate()
        {
            return DateTime.Now;
        }

        // The number of users of the tenant, which the licence service asks for.
        internal static int GetUserCount()
        {
            return Users.GetUsers(string.Empty, true).Result.Length;
        }
    }
}
