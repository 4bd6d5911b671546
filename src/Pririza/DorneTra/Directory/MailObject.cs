namespace Pririza.DorneTra.Directory
{
    internal static class MailObject
    {
        internal const string user = "User";
        internal const string mailUser = "MailUser";
        internal const string mailUserType = "MailUser";
        internal const string userMailbox = "UserMailbox";
        internal const string roomMailbox = "RoomMailbox";
        internal const string equipmentMailbox = "EquipmentMailbox";
        internal const string sharedMailbox = "SharedMailbox";
        internal const string room = "Room";
        internal const string equipment = "Equipment";
        internal const string shared = "Shared";
        internal const string _SMTP = "@";
        internal const string _onMicrosoft = ".onmicrosoft.com";
    }

    internal static class Property
    {
        internal const string mailAttributesMissing = "mailAttributesMissing";
        internal const string Exchange = "ExchangeEnabled";
        internal const string Type = "Type";
        internal const string isRoomMailbox = "isRoomMailbox";
    }

    internal static class Language
    {
        internal const string error_committing_changes = "The changes could not be saved: ";
        internal const string error_committing_changes_caption = "Office 365";
    }
}
