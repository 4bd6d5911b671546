/*
 * Holds one auto-reply setting, either read from a PowerShell object or copied from another
 * instance. The enabled and scheduled flags are shown to the UI as one three-way mode string.
 * Message text is normalised each time it is assigned, and the send format is rebuilt only when a
 * ToSend property is read. Equals compares the visible state, so an edited copy can be checked
 * against the instance it was loaded from.
 */
using System;
using System.Linq;

namespace DorneTra.Shared.PowershellObjects
{
    public class AutoReplyConfig
    {
        #region Private Variable Store
        private bool _AutoReplyEnabled;
        private bool _AutoReplyScheduled;
        private string _ExternalMessage;
        private string _InternalMessage;
        private string _ExternalAudience;
        private DateTime _StartTime;
        private DateTime _EndTime;
        #endregion

        #region Public Properties - Enumerable auto responder state
        // public application facing mode for dropdown control
        internal string ReplyMode
        {
            get
            {
                // Disabled takes priority over scheduling, so Enabled=false with Scheduled=true
                // still reads as disabled.
                if (!AutoReplyEnabled) { return (Text.English.AUTO_REPLY_DISABLED); }
                if (!AutoReplyScheduled) { return (Text.English.AUTO_REPLY_ENABLED); }
                return (Text.English.AUTO_REPLY_SCHEDULED);
            }
            set
            {
                // Any value other than the enabled or scheduled constants falls through to the
                // last line, which clears both flags, so an unknown or null mode means disabled.
                if (value == Text.English.AUTO_REPLY_ENABLED) { AutoReplyEnabled = true; AutoReplyScheduled = false; return; }
                if (value == Text.English.AUTO_REPLY_SCHEDULED) { AutoReplyEnabled = true; AutoReplyScheduled = true; return; }
                AutoReplyEnabled = false; AutoReplyScheduled = false;
            }
        }
        #endregion

        #region Boolean properties
        public bool AutoReplyEnabled
        {
            get { return (_AutoReplyEnabled); }
            set { _AutoReplyEnabled = value; }
        }
        public bool AutoReplyScheduled
        {
            get { return (_AutoReplyScheduled); }
            set { _AutoReplyScheduled = value; }
        }
        #endregion

        #region String Properties
        internal string InternalMessage
        {
            get { return (_InternalMessage); }
            // The steps run in a fixed order: LINE_BREAK_CRLF is folded to LINE_BREAK_NEWLINE,
            // then text matching the HTML_TAGS pattern is removed, then CR, LF and spaces are
            // trimmed from both ends.
            set { _InternalMessage = System.Text.RegularExpressions.Regex.Replace(value.Replace(Text.English.LINE_BREAK_CRLF, Text.English.LINE_BREAK_NEWLINE), Text.English.HTML_TAGS, string.Empty).Trim('\r', '\n', ' '); }
        }
        internal string ExternalMessage
        {
            get { return (_ExternalMessage); }
            set { _ExternalMessage = System.Text.RegularExpressions.Regex.Replace(value.Replace(Text.English.LINE_BREAK_CRLF, Text.English.LINE_BREAK_NEWLINE), Text.English.HTML_TAGS, string.Empty).Trim('\r', '\n', ' '); }
        }

        // Text Parsing Encapsulation.  Wraps the message in HTML, and forces CRLF newline on external send.
        internal string InternalMessageToSend
        {
            // This undoes the setter's line-break folding: each LINE_BREAK_NEWLINE and any
            // remaining HTML_LINE_BREAK becomes LINE_BREAK_CRLF before the text is wrapped in
            // HTML_PRE and HTML_SUFFIX.
            get { return (Text.English.HTML_PRE + _InternalMessage.Replace(Text.English.LINE_BREAK_NEWLINE, Text.English.LINE_BREAK_CRLF).Replace(Text.English.HTML_LINE_BREAK, Text.English.LINE_BREAK_CRLF) + Text.English.HTML_SUFFIX); }
        }
        internal string ExternalMessageToSend
        {
            get { return (Text.English.HTML_PRE + _ExternalMessage.Replace(Text.English.LINE_BREAK_NEWLINE, Text.English.LINE_BREAK_CRLF).Replace(Text.English.HTML_LINE_BREAK, Text.English.LINE_BREAK_CRLF) + Text.English.HTML_SUFFIX); }
        }

        // simple exposed getter/setter
        public string ExternalAudience
        {
            get { return (_ExternalAudience); }
            set { _ExternalAudience = value; }

        }
        // extended public interface for ui to remove the "none" setting, which is merely just not enabling external msgs at all.
        public bool EnableExternalMessages
        {
            // Any audience other than EXTERNAL_AUDIENCE_NONE counts as enabled, including null.
            get { return (ExternalAudience != Text.English.EXTERNAL_AUDIENCE_NONE); }
        }
        #endregion

        #region DateTime Properties
        internal DateTime StartTime
        {
            get { return (_StartTime); }
            set { _StartTime = value; }
        }
        internal DateTime EndTime
        {
            get { return (_EndTime); }
            set { _EndTime = value; }
        }
        #endregion

        #region Constructors
        public AutoReplyConfig() { }
        
        // Import from powershell object processing
        public AutoReplyConfig(System.Management.Automation.PSObject psObj)
        {
            // Each member is looked up by name and cast directly. Because the state string goes
            // through the ReplyMode setter, an unrecognised state becomes disabled, and both
            // messages are normalised by their setters.
            ReplyMode = (string)psObj.Members[Text.English.AUTOREPLYSTATE].Value;
            InternalMessage = (string)psObj.Members[Text.English.INTERNALMESSAGE].Value;
            ExternalMessage = (string)psObj.Members[Text.English.EXTERNALMESSAGE].Value;
            ExternalAudience = (string)psObj.Members[Text.English.EXTERNALAUDIENCE].Value;
            StartTime = (DateTime)psObj.Members[Text.English.STARTTIME].Value;
            EndTime = (DateTime)psObj.Members[Text.English.ENDTIME].Value;
        }

        // Copy provided object
        public AutoReplyConfig(AutoReplyConfig autoReply)
        {
            // The flags are copied through ReplyMode rather than field by field. A source with
            // Enabled=false and Scheduled=true therefore gives a copy with both flags false.
            ReplyMode = autoReply.ReplyMode;
            InternalMessage = autoReply.InternalMessage;
            ExternalMessage = autoReply.ExternalMessage;
            ExternalAudience = autoReply.ExternalAudience;
            StartTime = autoReply.StartTime;
            EndTime = autoReply.EndTime;
        }
        #endregion

        #region Equality for Unmodified Check
        public override bool Equals(object other)
        {
            // Nothing passed in by caller, or the types bounced.  No good chief, they bounced.
            if ((other == null) || (other.GetType() != GetType())) { return (false); }
            AutoReplyConfig otherObj = (AutoReplyConfig)other;
            // The start and end times only count when this instance is scheduled. ReplyMode must
            // already match, so both sides share that state, and two disabled configs with
            // different dates compare equal.
            return((ReplyMode == otherObj.ReplyMode) &&
                (InternalMessage == otherObj.InternalMessage) &&
                (ExternalMessage == otherObj.ExternalMessage) &&
                (ExternalAudience == otherObj.ExternalAudience) &&
                ((AutoReplyScheduled) ? (System.DateTime.Compare(StartTime, otherObj.StartTime) == 0) && (System.DateTime.Compare(EndTime, otherObj.EndTime) == 0) : true));
        }
        #endregion
    }
}
