using System.DirectoryServices;

namespace Pririza.DorneTra.Directory
{
    /// <summary>
    /// Reads the directory entries of the selected objects.
    /// </summary>
    internal static class DirectoryHelper
    {
        /// <summary>
        /// Binds the entry and loads its attributes, so that an object missing from the directory fails here.
        /// </summary>
        internal static void Initialize(DirectoryEntry entry)
        {
            entry.RefreshCache();
        }

        internal static bool IsUser(DirectoryEntry entry)
        {
            return entry.SchemaClassName == "user" || entry.SchemaClassName == "inetOrgPerson";
        }
    }
}
