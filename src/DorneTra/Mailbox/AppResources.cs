namespace DorneTra.Mailbox
{
    // The messages of the mailbox view models.
    internal static class AppResources
    {
        internal const string PhotoNotFound = "The photo could not be read: ";

        private static readonly System.Collections.Generic.Dictionary<string, string> folderNames = new System.Collections.Generic.Dictionary<string, string>
        {
            { "ConversationHistory", "Conversation History" },
            { "DeletedItems", "Deleted Items" },
            { "JunkEmail", "Junk Email" },
            { "SentItems", "Sent Items" },
            { "SyncIssues", "Sync Issues" }
        };

        // The display name of a well-known mail folder; null for any other folder.
        internal static string GetString(string name)
        {
            return name != null && folderNames.TryGetValue(name, out string displayName) ? displayName : null;
        }
    }
}
