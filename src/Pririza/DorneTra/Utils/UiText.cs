namespace Pririza.DorneTra.Utils
{
    // Texts and values of the dialogs.
    internal static class UiText
    {
        // The calendar access right that takes sharing permission flags, and the flags it gets by default.
        internal const string sharingAccessRight = "editor";
        internal const string defaultSharingPermissionFlags = "None";

        // The run state of a connector of Azure AD Connect while it runs.
        internal const string connectorRunning = "Busy";
    }
}
