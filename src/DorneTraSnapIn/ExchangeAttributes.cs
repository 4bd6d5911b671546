namespace DorneTraSnapIn
{
  /// <summary>
  /// The directory attributes of the Exchange objects.
  /// </summary>
  internal static class ExchangeAttributes
  {
    public const string distinguishedName = "distinguishedName";
    public const string cn = "cn";
    public const string displayName = "displayName";
    public const string objectGUID = "objectGUID";
    public const string objectSid = "objectSid";
    public const string sAMAccountName = "sAMAccountName";
    public const string userPrincipalName = "userPrincipalName";
    public const string mail = "mail";
    public const string mailNickname = "mailNickname";
    public const string adminDescription = "adminDescription";
    public const string targetAddress = "targetAddress";
    public const string proxyAddresses = "proxyAddresses";
    public const string msExchHideFromAddressLists = "msExchHideFromAddressLists";
    public const string msExchVersion = "msExchVersion";
    public const string msExchRecipientDisplayType = "msExchRecipientDisplayType";
    public const string msExchRecipientTypeDetails = "msExchRecipientTypeDetails";
    public const string msExchRemoteRecipientType = "msExchRemoteRecipientType";
    public const string msExchArchiveGUID = "msExchArchiveGUID";
    public const string msExchDisabledArchiveGUID = "msExchDisabledArchiveGUID";
    public const string msExchArchiveName = "msExchArchiveName";
    public const string msExchRequireAuthToSendTo = "msExchRequireAuthToSendTo";
    public const string msExchCoManagedByLink = "msExchCoManagedByLink";
    public const string reportToOriginator = "reportToOriginator";
    public const string managedBy = "managedBy";
    public const string groupType = "groupType";
    public const string authOrig = "authOrig";
    public const string unauthOrig = "unauthOrig";
    public const string dLMemSubmitPerms = "dLMemSubmitPerms";
    public const string dLMemRejectPerms = "dLMemRejectPerms";
    public const string extensionAttribute15 = "extensionAttribute15";
    public const string customAttributes = "CustomAttributes";
  }
}
