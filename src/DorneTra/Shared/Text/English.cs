namespace DorneTra.Shared.Text
{
    // Exchange Online property names and values, and the texts of the mailbox settings.
    internal static class English
    {
        #region Calendar processing
        internal const string ADDADDITIONALRESPONSE = "AddAdditionalResponse";
        internal const string ADDITIONALRESPONSE = "AdditionalResponse";
        internal const string ALLBOOKINPOLICY = "AllBookInPolicy";
        internal const string ALLREQUESTINPOLICY = "AllRequestInPolicy";
        internal const string ALLOWCONFLICTS = "AllowConflicts";
        internal const string ALLOWRECURRINGMEETINGS = "AllowRecurringMeetings";
        internal const string BOOKINGWINDOWINDAYS = "BookingWindowInDays";
        internal const string BOOKINPOLICY = "BookInPolicy";
        internal const string ENFORCECAPACITY = "EnforceCapacity";
        internal const string ENFORCESCHEDULINGHORIZON = "EnforceSchedulingHorizon";
        internal const string MAXIMUMDURATIONINMINUTES = "MaximumDurationInMinutes";
        internal const string ORGANIZERINFO = "OrganizerInfo";
        internal const string PROCESSEXTERNALMEETINGMESSAGES = "ProcessExternalMeetingMessages";
        internal const string REQUESTINPOLICY = "RequestInPolicy";
        internal const string REQUESTOUTOFPOLICY = "RequestOutOfPolicy";
        internal const string RESOURCEDELEGATES = "ResourceDelegates";
        internal const string SCHEDULEONLYDURINGWORKHOURS = "ScheduleOnlyDuringWorkHours";
        internal const string ACCEPT_ALL_AUTOMATICALLY = "Accept all booking requests automatically";
        internal const string REQUEST_ONLY = "Send all booking requests to the delegates";
        internal const string REQUEST_AUTO = "Accept requests in policy, delegates decide the others";
        #endregion

        #region Automatic replies
        internal const string AUTOREPLYSTATE = "AutoReplyState";
        internal const string AUTO_REPLY_DISABLED = "Disabled";
        internal const string AUTO_REPLY_ENABLED = "Enabled";
        internal const string AUTO_REPLY_SCHEDULED = "Scheduled";
        internal const string INTERNALMESSAGE = "InternalMessage";
        internal const string EXTERNALMESSAGE = "ExternalMessage";
        internal const string EXTERNALAUDIENCE = "ExternalAudience";
        internal const string EXTERNAL_AUDIENCE_NONE = "None";
        internal const string STARTTIME = "StartTime";
        internal const string ENDTIME = "EndTime";
        internal const string LINE_BREAK_CRLF = "\r\n";
        internal const string LINE_BREAK_NEWLINE = "\n";
        internal const string HTML_TAGS = "<[^>]*>";
        internal const string HTML_PRE = "<html><body><pre>";
        internal const string HTML_SUFFIX = "</pre></body></html>";
        internal const string HTML_LINE_BREAK = "<br>";
        #endregion
    }
}
