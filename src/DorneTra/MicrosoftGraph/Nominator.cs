namespace DorneTra.MicrosoftGraph
{
    // Property names and filter parts of the Microsoft Graph user queries.
    internal class Nominator
    {
        internal static Nominator Instance { get; } = new Nominator();

        internal string Wildcard => "";
        internal string QuoteClose => "')";
        internal string EscapedQuoteClose => "'')";
        internal string UpnIndicator => "@";
        internal string FilterOr => " or ";

        internal string UserSearchFilterStart => "startswith(displayName,'";
        internal string UserSearchFilterMiddle => "') or startswith(userPrincipalName,'";
        internal string UserLookupFilterStart => "";
        internal string UpnInFilterStart => "userPrincipalName in ('";
        internal string UpnInFilterSeparator => "','";
        internal string DisplayNameInFilterStart => "displayName in ('";
        internal string DisplayNameInFilterSeparator => "','";
        internal string IdInFilterStart => "id in ('";
        internal string IdInFilterSeparator => "','";

        internal string UserSearchOptions => "$top=100";
        internal string UserLookupOptions => "$top=999";

        internal string UserPrincipalName => "userPrincipalName";
        internal string DisplayName => "displayName";
        internal string Id => "id";
        internal string AccountEnabled => "accountEnabled";
        internal string BlockCredential => "accountEnabled";
        internal string OnPremisesLastSyncDateTime => "onPremisesLastSyncDateTime";
        internal string OnPremisesSyncEnabled => "onPremisesSyncEnabled";
    }
}
