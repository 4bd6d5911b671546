namespace DorneTra.Resources
{
    // The values of the mailbox view models.
    internal static class Properties
    {
        // The status of a mail folder that Exchange Online keeps itself.
        internal const string wellKnowFolderName = "WellKnownFolder";
    }
}
