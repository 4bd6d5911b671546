namespace DorneTra.Mailbox
{
    #region Properties

    // The names of the bindable properties of the mailbox view models, and the texts of a recipient item.
    internal static class Properties
    {
        internal const string IsLoaded = "IsLoaded";
        internal const string UserMailboxOption = "UserMailboxOption";
        internal const string HasExchangeMailbox = "HasExchangeMailbox";
        internal const string HasMergedMailbox = "HasMergedMailbox";
        internal const string Image = "Image";
        internal const string Enabled = "Enabled";
        internal const string DisplayName = "DisplayName";
        internal const string PrimarySmtpAddress = "PrimarySmtpAddress";
        internal const string Identity = "Identity";
        internal const string MailAddressPrefix = " <";
        internal const string MailAddressSuffix = ">";
        internal const string NoMailAddress = "";
    }

    #endregion

    #region States

    // The states of the mailbox settings that are compared by value.
    public enum ThreeStates
    {
    }

    public enum MailboxForwardingState
    {
    }

    public enum MailboxProtocolState
    {
    }

    #endregion
}
