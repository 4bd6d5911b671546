// Stand-in for the Exchange admin API (exo/<tenant>/InvokeCommand): it takes a cmdlet with its parameters as the
// JSON body {"CmdletInput":{"CmdletName":..,"Parameters":{..}}} and runs it on the tenant's Exchange state
// (recipients: the mailboxes, the mail-enabled groups and the contacts of the tenant; permissions, calendar
// folders, calendar processing, places and automatic replies kept with them). The output goes back as CLIXML
// inside JSON ({"value":[{"Output":{"Value":"<Objs ...>"}}]}); a failed cmdlet answers with the API's error body.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorneTra.Stubs.Cloud
{
    public partial class CloudServer
    {
        // A cmdlet that failed, with the name of its exception as Exchange reports it.
        private class ExoException : Exception
        {
            public ExoException(string type, string message) : base(message)
            {
                Type = type;
            }

            public string Type { get; }
        }

        // A recipient as the cmdlets show it, and the tenant object that keeps its state.
        private class ExoRecipient
        {
            public JObject View;
            public JObject State;
            public string Kind; // mailbox, group or contact
        }

        private static readonly XNamespace psNamespace = "http://schemas.microsoft.com/powershell/2004/04";

        partial void RegisterExo()
        {
            AddRoute("exo", HandleExo);
        }

        private void HandleExo(HttpListenerContext context, string path, string user)
        {
            string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length != 2 || !string.Equals(segments[1], "InvokeCommand", StringComparison.OrdinalIgnoreCase) || context.Request.HttpMethod != "POST")
            {
                WriteExoError(context, 404, "NotFound", "The resource " + path + " was not found.");
                return;
            }
            if (!IsExoTenant(segments[0]))
            {
                WriteExoError(context, 404, "TenantNotFound", "The tenant " + segments[0] + " was not found.");
                return;
            }

            string name;
            JObject parameters;
            try
            {
                JObject input = (JObject)JObject.Parse(ReadBody(context))["CmdletInput"];
                name = (string)input["CmdletName"];
                parameters = input["Parameters"] as JObject ?? new JObject();
            }
            catch (Exception e) when (e is JsonException || e is InvalidCastException || e is NullReferenceException)
            {
                WriteExoError(context, 400, "BadRequest", "The request body is not a cmdlet input.");
                return;
            }

            try
            {
                IEnumerable<JObject> output = RunExoCmdlet(name, parameters) ?? Enumerable.Empty<JObject>();
                WriteJson(context, 200, new JObject
                {
                    ["value"] = new JArray(new JObject { ["Output"] = new JObject { ["Value"] = ToExoCliXml(output.ToList()) } })
                });
            }
            catch (ExoException e)
            {
                WriteExoError(context, 400, e.Type, e.Message, name);
            }
        }

        private bool IsExoTenant(string tenant)
        {
            return string.Equals((string)Tenant["organization"]["id"], tenant, StringComparison.OrdinalIgnoreCase)
                || ((JArray)Tenant["domains"]).Any(d => (bool)d["isVerified"] && string.Equals((string)d["id"], tenant, StringComparison.OrdinalIgnoreCase));
        }

        // The error body of the Exchange admin API: a summary, the cmdlet's exception and its type.
        private static void WriteExoError(HttpListenerContext context, int status, string type, string message, string cmdlet = null)
        {
            WriteJson(context, status, new JObject
            {
                ["error"] = new JObject
                {
                    ["code"] = status == 400 ? "BadRequest" : "NotFound",
                    ["message"] = cmdlet == null ? "Error executing request." : "Error executing cmdlet " + cmdlet + ".",
                    ["details"] = new JArray(new JObject { ["code"] = "Context", ["message"] = type }),
                    ["innererror"] = new JObject
                    {
                        ["message"] = message,
                        ["internalexception"] = new JObject { ["message"] = message, ["type"] = type }
                    }
                }
            });
        }

        #region Cmdlets

        private IEnumerable<JObject> RunExoCmdlet(string name, JObject parameters)
        {
            switch (name)
            {
                case "Get-Recipient":
                    IEnumerable<ExoRecipient> found = FindExoRecipients(parameters, r => true);
                    if (parameters["RecipientType"] != null)
                        found = found.Where(r => ExoMatches(r.View["RecipientType"], (string)parameters["RecipientType"]));
                    if (parameters["RecipientTypeDetails"] is JArray types && types.Count > 0)
                        found = found.Where(r => types.Any(t => ExoMatches(r.View["RecipientTypeDetails"], (string)t)));
                    return found.Select(r => r.View);
                case "Get-Mailbox":
                    return FindExoRecipients(parameters, r => r.Kind == "mailbox").Select(r => r.View);
                case "Get-DistributionGroup":
                    return FindExoRecipients(parameters, r => r.Kind == "group").Select(r => r.View);
                case "Get-MailboxStatistics":
                    return new[] { MailboxStatistics(ExoMailbox(parameters), parameters["Archive"] != null && (bool)parameters["Archive"]) };
                case "Get-CalendarProcessing":
                case "Get-Place":
                case "Get-MailboxAutoReplyConfiguration":
                    return new[] { ExoSettings(name, ExoMailbox(parameters)) };
                case "Set-CalendarProcessing":
                case "Set-Place":
                case "Set-MailboxAutoReplyConfiguration":
                    SetExoProperties(ExoSettingsState(name, ExoMailbox(parameters)), parameters);
                    return null;
                case "Set-Mailbox":
                    SetMailbox(ExoMailbox(parameters), parameters);
                    return null;
                case "Set-UserPhoto":
                    SetUserPhoto(ExoMailbox(parameters), parameters);
                    return null;
                case "New-Mailbox":
                    return new[] { NewMailbox(parameters) };
                case "Get-RecipientPermission":
                    return RecipientPermissions(ExoRecipientByIdentity(parameters, r => r.Kind != "contact"));
                case "Add-RecipientPermission":
                case "Remove-RecipientPermission":
                    ChangeRecipientPermission(ExoRecipientByIdentity(parameters, r => r.Kind != "contact"), parameters, name.StartsWith("Add"));
                    return null;
                case "Get-MailboxPermission":
                    return MailboxPermissions(ExoMailbox(parameters));
                case "Add-MailboxPermission":
                case "Remove-MailboxPermission":
                    ChangeMailboxPermission(ExoMailbox(parameters), parameters, name.StartsWith("Add"));
                    return null;
                case "Get-MailboxFolderStatistics":
                    return MailboxFolders(ExoMailbox(parameters), (string)parameters["FolderScope"]);
                case "Get-MailboxFolderPermission":
                    return FolderPermissions(parameters);
                case "Add-MailboxFolderPermission":
                case "Set-MailboxFolderPermission":
                case "Remove-MailboxFolderPermission":
                    ChangeFolderPermission(name.Substring(0, name.IndexOf('-')), parameters);
                    return null;
                default:
                    throw new ExoException("CommandNotFoundException", "The term '" + name + "' is not recognized as the name of a cmdlet, function, script file, or operable program.");
            }
        }

        #endregion

        #region Recipients

        // Every recipient of the tenant: the mailboxes, the mail-enabled groups and the contacts with an address.
        private IEnumerable<ExoRecipient> ExoRecipients()
        {
            foreach (JObject mailbox in ((JArray)Tenant["mailboxes"]).OfType<JObject>())
            {
                JObject view = new JObject();
                foreach (JProperty property in mailbox.Properties().Where(p => p.Value.Type != JTokenType.Object && !exoStateMembers.Contains(p.Name)))
                    view[ExoName(property.Name)] = property.Value.DeepClone();
                string alias = (string)mailbox["alias"];
                view["Name"] = view["Name"] ?? alias;
                view["Identity"] = alias;
                view["ExternalDirectoryObjectId"] = (string)mailbox["externalDirectoryObjectId"] ?? (string)FindUser((string)mailbox["userPrincipalName"])?["id"];
                view["Guid"] = view["ExchangeGuid"];
                foreach (KeyValuePair<string, JToken> setting in mailboxDefaults)
                    view[setting.Key] = view[setting.Key] ?? setting.Value?.DeepClone() ?? JValue.CreateNull();
                yield return new ExoRecipient { View = view, State = mailbox, Kind = "mailbox" };
            }
            foreach (JObject group in ((JArray)Tenant["groups"]).OfType<JObject>().Where(g => (bool?)g["mailEnabled"] == true && (string)g["mail"] != null))
            {
                string type = (bool?)group["securityEnabled"] == true ? "MailUniversalSecurityGroup" : "MailUniversalDistributionGroup";
                yield return new ExoRecipient
                {
                    View = new JObject
                    {
                        ["Identity"] = (string)group["mailNickname"],
                        ["Name"] = (string)group["mailNickname"],
                        ["Alias"] = (string)group["mailNickname"],
                        ["DisplayName"] = (string)group["displayName"],
                        ["PrimarySmtpAddress"] = (string)group["mail"],
                        ["EmailAddresses"] = group["proxyAddresses"]?.DeepClone() ?? new JArray("SMTP:" + (string)group["mail"]),
                        ["RecipientType"] = type,
                        ["RecipientTypeDetails"] = type,
                        ["ExternalDirectoryObjectId"] = (string)group["id"],
                        ["Guid"] = (string)group["id"]
                    },
                    State = group,
                    Kind = "group"
                };
            }
            foreach (JObject contact in ((JArray)Tenant["contacts"]).OfType<JObject>().Where(c => (string)c["mail"] != null))
            {
                yield return new ExoRecipient
                {
                    View = new JObject
                    {
                        ["Identity"] = (string)contact["displayName"],
                        ["Name"] = (string)contact["displayName"],
                        ["Alias"] = (string)contact["mailNickname"],
                        ["DisplayName"] = (string)contact["displayName"],
                        ["PrimarySmtpAddress"] = (string)contact["mail"],
                        ["ExternalEmailAddress"] = "SMTP:" + (string)contact["mail"],
                        ["EmailAddresses"] = new JArray("SMTP:" + (string)contact["mail"]),
                        ["RecipientType"] = "MailContact",
                        ["RecipientTypeDetails"] = "MailContact",
                        ["ExternalDirectoryObjectId"] = (string)contact["id"],
                        ["Guid"] = (string)contact["id"]
                    },
                    State = contact,
                    Kind = "contact"
                };
            }
        }

        // The recipients that -Identity or -Filter select; without either, all of the kind.
        private IEnumerable<ExoRecipient> FindExoRecipients(JObject parameters, Func<ExoRecipient, bool> kind)
        {
            if (parameters["Identity"] != null)
                return new[] { ExoRecipientByIdentity(parameters, kind) };
            string filter = (string)parameters["Filter"];
            if (filter == null)
                return ExoRecipients().Where(kind).ToList();

            Match clause = Regex.Match(filter, @"^\s*(\w+)\s+-(eq|like)\s+'((?:[^']|'')*)'\s*$", RegexOptions.IgnoreCase);
            if (!clause.Success)
                throw new ExoException("ParameterBindingException", "Cannot bind parameter 'Filter' to the target. Invalid filter syntax: \"" + filter + "\".");
            string property = clause.Groups[1].Value;
            string value = clause.Groups[3].Value.Replace("''", "'");
            Regex pattern = new Regex("^" + Regex.Escape(value).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            return ExoRecipients().Where(kind).Where(r =>
            {
                JProperty match = r.View.Properties().FirstOrDefault(p => string.Equals(p.Name, property, StringComparison.OrdinalIgnoreCase));
                return match != null && (clause.Groups[2].Value.ToLower() == "eq" ? ExoMatches(match.Value, value) : ExoValues(match.Value).Any(v => pattern.IsMatch(v)));
            }).ToList();
        }

        private ExoRecipient ExoRecipientByIdentity(JObject parameters, Func<ExoRecipient, bool> kind)
        {
            string identity = (string)parameters["Identity"];
            ExoRecipient[] matches = ExoRecipients().Where(kind).Where(r => IsExoIdentity(r, identity)).ToArray();
            if (matches.Length == 0)
                throw new ExoException("ManagementObjectNotFoundException", "The operation couldn't be performed because object '" + identity + "' couldn't be found.");
            if (matches.Length > 1)
                throw new ExoException("ManagementObjectAmbiguousException", "The operation couldn't be performed because '" + identity + "' matches multiple entries.");
            return matches[0];
        }

        private ExoRecipient ExoMailbox(JObject parameters)
        {
            return ExoRecipientByIdentity(parameters, r => r.Kind == "mailbox");
        }

        private static bool IsExoIdentity(ExoRecipient recipient, string identity)
        {
            return !string.IsNullOrEmpty(identity) && new[] { "Identity", "Name", "Alias", "DisplayName", "PrimarySmtpAddress", "UserPrincipalName", "ExternalDirectoryObjectId", "Guid", "ExchangeGuid", "EmailAddresses" }
                .Any(name => ExoMatches(recipient.View[name], identity));
        }

        // Whether a value, or one of a list of values, is the given one (an address with or without its prefix).
        private static bool ExoMatches(JToken token, string value)
        {
            return ExoValues(token).Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase)
                || (v.IndexOf(':') > 0 && string.Equals(v.Substring(v.IndexOf(':') + 1), value, StringComparison.OrdinalIgnoreCase))
                || (value.IndexOf(':') > 0 && string.Equals(v, value.Substring(value.IndexOf(':') + 1), StringComparison.OrdinalIgnoreCase)));
        }

        private static IEnumerable<string> ExoValues(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
                return Enumerable.Empty<string>();
            if (token is JArray array)
                return array.Select(t => (string)t);
            return new[] { (string)token };
        }

        // The name as the cmdlets write it, and as the tenant keeps it.
        private static string ExoName(string name) => char.ToUpperInvariant(name[0]) + name.Substring(1);

        private static string StateName(string name) => char.ToLowerInvariant(name[0]) + name.Substring(1);

        #endregion

        #region Mailboxes

        // The state kept with a mailbox that is not one of its own properties.
        private static readonly HashSet<string> exoStateMembers = new HashSet<string> { "sendAs", "fullAccess", "folderPermissions", "statistics", "externalDirectoryObjectId" };

        private static readonly Dictionary<string, JToken> mailboxDefaults = new Dictionary<string, JToken>
        {
            ["ForwardingAddress"] = null,
            ["ForwardingSmtpAddress"] = null,
            ["DeliverToMailboxAndForward"] = false,
            ["HiddenFromAddressListsEnabled"] = false,
            ["GrantSendOnBehalfTo"] = new JArray(),
            ["ArchiveStatus"] = "None",
            ["AutoExpandingArchiveEnabled"] = false,
            ["LitigationHoldEnabled"] = false,
            ["IssueWarningQuota"] = "98 GB (105,226,698,752 bytes)",
            ["ProhibitSendQuota"] = "99 GB (106,300,440,576 bytes)",
            ["ProhibitSendReceiveQuota"] = "100 GB (107,374,182,400 bytes)",
            ["MaxSendSize"] = "35 MB (36,700,160 bytes)",
            ["MaxReceiveSize"] = "36 MB (37,748,736 bytes)",
            ["RecipientLimits"] = "500",
            ["MailboxRegion"] = null
        };

        private static readonly Dictionary<string, string> mailboxTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Regular"] = "UserMailbox",
            ["Shared"] = "SharedMailbox",
            ["Room"] = "RoomMailbox",
            ["Equipment"] = "EquipmentMailbox"
        };

        private void SetMailbox(ExoRecipient mailbox, JObject parameters)
        {
            foreach (JProperty parameter in parameters.Properties().Where(p => p.Name != "Identity" && p.Name != "Confirm"))
            {
                if (parameter.Name == "Type")
                {
                    if (!mailboxTypes.TryGetValue((string)parameter.Value, out string type))
                        throw new ExoException("ParameterBindingException", "Cannot bind parameter 'Type': '" + parameter.Value + "' is not a mailbox type.");
                    mailbox.State["recipientTypeDetails"] = type;
                }
                else if (parameter.Name == "GrantSendOnBehalfTo")
                {
                    mailbox.State["grantSendOnBehalfTo"] = new JArray(ExoValues(parameter.Value).Select(v => ExoRecipientByIdentity(new JObject { ["Identity"] = v }, r => r.Kind != "contact").View["Name"]));
                }
                else
                {
                    mailbox.State[StateName(parameter.Name)] = parameter.Value.DeepClone();
                }
            }
        }

        private void SetUserPhoto(ExoRecipient mailbox, JObject parameters)
        {
            JObject user = FindUser((string)mailbox.View["ExternalDirectoryObjectId"]);
            if (user == null)
                throw new ExoException("ManagementObjectNotFoundException", "The user of mailbox '" + mailbox.View["Identity"] + "' couldn't be found.");
            try
            {
                Convert.FromBase64String((string)parameters["PictureData"]);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentNullException)
            {
                throw new ExoException("ParameterBindingException", "Cannot bind parameter 'PictureData': the value is not a picture.");
            }
            user["photo"] = (string)parameters["PictureData"];
        }

        // A new mailbox with a directory user of its own, as Exchange Online creates one.
        private JObject NewMailbox(JObject parameters)
        {
            string name = (string)parameters["Name"];
            string alias = (string)parameters["Alias"] ?? name;
            string address = (string)parameters["PrimarySmtpAddress"] ?? alias + "@" + (string)((JArray)Tenant["domains"]).First(d => (bool)d["isDefault"])["id"];
            string[] switches = parameters.Properties().Where(p => mailboxTypes.ContainsKey(p.Name) && p.Name != "Regular" && p.Value.Type == JTokenType.Boolean && (bool)p.Value).Select(p => p.Name).ToArray();

            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(alias))
                throw new ExoException("ParameterBindingException", "Cannot bind argument to parameter 'Name' because it is an empty string.");
            if (switches.Length > 1)
                throw new ExoException("ParameterBindingException", "Parameter set cannot be resolved using the specified named parameters.");
            string domain = address.Substring(address.IndexOf('@') + 1);
            if (!((JArray)Tenant["domains"]).Any(d => (bool)d["isVerified"] && string.Equals((string)d["id"], domain, StringComparison.OrdinalIgnoreCase)))
                throw new ExoException("RecipientTaskException", "The domain " + domain + " isn't an accepted domain for your organization.");
            if (ExoRecipients().Any(r => IsExoIdentity(r, address) || IsExoIdentity(r, alias)) || FindUser(address) != null)
                throw new ExoException("RecipientTaskException", "The proxy address \"SMTP:" + address + "\" is already being used by the proxy addresses or LegacyExchangeDN.");

            string id = Guid.NewGuid().ToString();
            ((JArray)Tenant["users"]).Add(new JObject
            {
                ["id"] = id,
                ["userPrincipalName"] = address,
                ["displayName"] = name,
                ["mail"] = address,
                ["mailNickname"] = alias,
                ["accountEnabled"] = switches.Length == 0,
                ["onPremisesSyncEnabled"] = false,
                ["assignedLicenses"] = new JArray(),
                ["licenseAssignmentStates"] = new JArray()
            });
            ((JArray)Tenant["mailboxes"]).Add(new JObject
            {
                ["userPrincipalName"] = address,
                ["alias"] = alias,
                ["name"] = name,
                ["displayName"] = (string)parameters["DisplayName"] ?? name,
                ["primarySmtpAddress"] = address,
                ["recipientType"] = "UserMailbox",
                ["recipientTypeDetails"] = mailboxTypes[switches.FirstOrDefault() ?? "Regular"],
                ["exchangeGuid"] = Guid.NewGuid().ToString(),
                ["emailAddresses"] = new JArray("SMTP:" + address),
                ["mailboxRegion"] = (string)parameters["MailboxRegion"],
                ["externalDirectoryObjectId"] = id
            });
            return ExoRecipientByIdentity(new JObject { ["Identity"] = address }, r => r.Kind == "mailbox").View;
        }

        private static JObject MailboxStatistics(ExoRecipient mailbox, bool archive)
        {
            if (archive && (string)mailbox.View["ArchiveStatus"] != "Active")
                throw new ExoException("ManagementObjectNotFoundException", "The mailbox '" + mailbox.View["Identity"] + "' has no archive.");
            JObject statistics = mailbox.State["statistics"]?[archive ? "archive" : "mailbox"] as JObject;
            long size = (long?)statistics?["totalItemSize"] ?? 0;
            return new JObject
            {
                ["Identity"] = mailbox.View["Identity"],
                ["DisplayName"] = archive ? "In-Place Archive - " + mailbox.View["DisplayName"] : mailbox.View["DisplayName"],
                ["ItemCount"] = (int?)statistics?["itemCount"] ?? 0,
                ["TotalItemSize"] = (size / 1048576.0).ToString("0.##", CultureInfo.InvariantCulture) + " MB (" + size.ToString("N0", CultureInfo.InvariantCulture) + " bytes)",
                ["IsArchiveMailbox"] = archive
            };
        }

        #endregion

        #region Calendar processing, places and automatic replies

        private static readonly Dictionary<string, string> settingsMembers = new Dictionary<string, string>
        {
            ["CalendarProcessing"] = "calendarProcessing",
            ["Place"] = "place",
            ["MailboxAutoReplyConfiguration"] = "autoReply"
        };

        private static JObject SettingsDefaults(string member, ExoRecipient mailbox)
        {
            bool resource = (string)mailbox.View["RecipientTypeDetails"] == "RoomMailbox" || (string)mailbox.View["RecipientTypeDetails"] == "EquipmentMailbox";
            switch (member)
            {
                case "calendarProcessing":
                    return new JObject
                    {
                        ["AutomateProcessing"] = resource ? "AutoAccept" : "AutoUpdate",
                        ["AllowConflicts"] = false,
                        ["AllowRecurringMeetings"] = true,
                        ["BookingWindowInDays"] = 180,
                        ["MaximumDurationInMinutes"] = 1440,
                        ["EnforceSchedulingHorizon"] = true,
                        ["ScheduleOnlyDuringWorkHours"] = false,
                        ["EnforceCapacity"] = false,
                        ["ProcessExternalMeetingMessages"] = false,
                        ["AddAdditionalResponse"] = false,
                        ["AdditionalResponse"] = null,
                        ["OrganizerInfo"] = true,
                        ["AllBookInPolicy"] = true,
                        ["AllRequestInPolicy"] = false,
                        ["BookInPolicy"] = new JArray(),
                        ["RequestInPolicy"] = new JArray(),
                        ["RequestOutOfPolicy"] = new JArray(),
                        ["ResourceDelegates"] = new JArray()
                    };
                case "place":
                    return new JObject
                    {
                        ["Building"] = null,
                        ["Floor"] = null,
                        ["Capacity"] = null,
                        ["AudioDeviceName"] = null,
                        ["VideoDeviceName"] = null,
                        ["DisplayDeviceName"] = null,
                        ["IsWheelChairAccessible"] = false,
                        ["Tags"] = new JArray()
                    };
                default:
                    return new JObject
                    {
                        ["AutoReplyState"] = "Disabled",
                        ["StartTime"] = DateTime.Today,
                        ["EndTime"] = DateTime.Today.AddDays(1),
                        ["InternalMessage"] = "",
                        ["ExternalMessage"] = "",
                        ["ExternalAudience"] = "All"
                    };
            }
        }

        // The settings of a mailbox that a Get- or Set- cmdlet names, with the defaults for what it does not keep.
        private static JObject ExoSettingsState(string cmdlet, ExoRecipient mailbox)
        {
            string member = settingsMembers[cmdlet.Substring(4)];
            if (!(mailbox.State[member] is JObject settings))
                mailbox.State[member] = settings = new JObject();
            foreach (JProperty setting in SettingsDefaults(member, mailbox).Properties())
                if (settings[setting.Name] == null)
                    settings[setting.Name] = setting.Value;
            return settings;
        }

        private static JObject ExoSettings(string cmdlet, ExoRecipient mailbox)
        {
            JObject view = (JObject)ExoSettingsState(cmdlet, mailbox).DeepClone();
            view["Identity"] = mailbox.View["Identity"];
            return view;
        }

        private static void SetExoProperties(JObject settings, JObject parameters)
        {
            foreach (JProperty parameter in parameters.Properties().Where(p => p.Name != "Identity" && p.Name != "Confirm"))
            {
                JProperty existing = settings.Properties().FirstOrDefault(p => string.Equals(p.Name, parameter.Name, StringComparison.OrdinalIgnoreCase));
                if (existing == null)
                    throw new ExoException("ParameterBindingException", "A parameter cannot be found that matches parameter name '" + parameter.Name + "'.");
                JToken value = parameter.Value.DeepClone();
                if (existing.Value.Type == JTokenType.Date && value.Type == JTokenType.String)
                {
                    if (!DateTime.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                        throw new ExoException("ParameterBindingException", "Cannot bind parameter '" + parameter.Name + "': '" + value + "' is not a date.");
                    value = date;
                }
                existing.Value = value;
            }
        }

        #endregion

        #region Permissions

        private static IEnumerable<JObject> RecipientPermissions(ExoRecipient recipient)
        {
            IEnumerable<string> trustees = ExoValues(recipient.State["sendAs"]);
            if (recipient.Kind == "mailbox")
                trustees = new[] { "NT AUTHORITY\\SELF" }.Concat(trustees);
            return trustees.Select(trustee => new JObject
            {
                ["Identity"] = recipient.View["Identity"],
                ["Trustee"] = trustee,
                ["AccessControlType"] = "Allow",
                ["AccessRights"] = new JArray("SendAs"),
                ["IsInherited"] = false,
                ["InheritanceType"] = "None"
            }).ToList();
        }

        private void ChangeRecipientPermission(ExoRecipient recipient, JObject parameters, bool add)
        {
            if (!ExoValues(parameters["AccessRights"]).Contains("SendAs", StringComparer.OrdinalIgnoreCase))
                throw new ExoException("ParameterBindingException", "Cannot bind parameter 'AccessRights': only SendAs can be granted.");
            string trustee = (string)ExoRecipientByIdentity(new JObject { ["Identity"] = parameters["Trustee"] }, r => r.Kind != "contact").View["PrimarySmtpAddress"];
            JArray sendAs = recipient.State["sendAs"] as JArray ?? new JArray();
            JToken entry = sendAs.FirstOrDefault(t => string.Equals((string)t, trustee, StringComparison.OrdinalIgnoreCase));
            if (add && entry == null)
                sendAs.Add(trustee);
            else if (!add && entry != null)
                entry.Remove();
            else
                throw new ExoException("InvalidOperationException", add ? "The trustee " + trustee + " already has Send As." : "The trustee " + trustee + " has no Send As to remove.");
            recipient.State["sendAs"] = sendAs;
        }

        private static IEnumerable<JObject> MailboxPermissions(ExoRecipient mailbox)
        {
            var entries = new List<JObject>
            {
                new JObject { ["User"] = "NT AUTHORITY\\SELF", ["AccessRights"] = new JArray("FullAccess", "ReadPermission"), ["IsInherited"] = false, ["Deny"] = false, ["InheritanceType"] = "All" }
            };
            entries.AddRange(((mailbox.State["fullAccess"] as JArray) ?? new JArray()).OfType<JObject>().Select(e => new JObject
            {
                ["User"] = e["user"],
                ["AccessRights"] = new JArray("FullAccess"),
                ["IsInherited"] = false,
                ["Deny"] = false,
                ["InheritanceType"] = "All"
            }));
            foreach (JObject entry in entries)
                entry.AddFirst(new JProperty("Identity", mailbox.View["Identity"]));
            return entries;
        }

        private void ChangeMailboxPermission(ExoRecipient mailbox, JObject parameters, bool add)
        {
            if (!ExoValues(parameters["AccessRights"]).Contains("FullAccess", StringComparer.OrdinalIgnoreCase))
                throw new ExoException("ParameterBindingException", "Cannot bind parameter 'AccessRights': only FullAccess is kept here.");
            string user = (string)ExoRecipientByIdentity(new JObject { ["Identity"] = parameters["User"] }, r => r.Kind != "contact").View["PrimarySmtpAddress"];
            JArray fullAccess = mailbox.State["fullAccess"] as JArray ?? new JArray();
            JObject entry = fullAccess.OfType<JObject>().FirstOrDefault(e => string.Equals((string)e["user"], user, StringComparison.OrdinalIgnoreCase));
            if (add && entry == null)
                fullAccess.Add(new JObject { ["user"] = user, ["autoMapping"] = (bool?)parameters["AutoMapping"] ?? true });
            else if (!add && entry != null)
                entry.Remove();
            else
                throw new ExoException("InvalidOperationException", add ? "The user " + user + " already has Full Access." : "The user " + user + " has no Full Access to remove.");
            mailbox.State["fullAccess"] = fullAccess;
        }

        // The folders of a mailbox within a scope (the default folders of the calendar and the contacts).
        private static IEnumerable<JObject> MailboxFolders(ExoRecipient mailbox, string scope)
        {
            return new[] { "Calendar", "Contacts" }.Where(folder => scope == null || scope == "All" || string.Equals(scope, folder, StringComparison.OrdinalIgnoreCase)).Select(folder => new JObject
            {
                ["Identity"] = mailbox.View["Identity"] + "\\" + folder,
                ["Name"] = folder,
                ["FolderPath"] = "/" + folder,
                ["FolderType"] = folder,
                ["ItemsInFolder"] = 0
            }).ToList();
        }

        // The permissions of a folder named as "mailbox:\folder"; Default and Anonymous are always there.
        private JArray FolderPermissionState(string identity, out ExoRecipient mailbox, out string folder)
        {
            int separator = identity?.IndexOf(":\\") ?? -1;
            if (separator < 0)
                throw new ExoException("ManagementObjectNotFoundException", "The operation couldn't be performed because object '" + identity + "' couldn't be found.");
            mailbox = ExoMailbox(new JObject { ["Identity"] = identity.Substring(0, separator) });
            folder = identity.Substring(separator + 2);
            string name = folder;
            if (!MailboxFolders(mailbox, null).Any(f => string.Equals((string)f["Name"], name, StringComparison.OrdinalIgnoreCase)))
                throw new ExoException("ManagementObjectNotFoundException", "The operation couldn't be performed because object '" + identity + "' couldn't be found.");
            if (!(mailbox.State["folderPermissions"] is JObject folders))
                mailbox.State["folderPermissions"] = folders = new JObject();
            if (!(folders[folder] is JArray entries))
            {
                folders[folder] = entries = new JArray(
                    new JObject { ["user"] = "Default", ["accessRights"] = new JArray(folder == "Calendar" ? "AvailabilityOnly" : "None") },
                    new JObject { ["user"] = "Anonymous", ["accessRights"] = new JArray("None") });
            }
            return entries;
        }

        private IEnumerable<JObject> FolderPermissions(JObject parameters)
        {
            JArray entries = FolderPermissionState((string)parameters["Identity"], out ExoRecipient mailbox, out string folder);
            return entries.OfType<JObject>().Select(e => new JObject
            {
                ["Identity"] = parameters["Identity"],
                ["FolderName"] = folder,
                ["User"] = ExoFolderUser((string)e["user"]),
                ["AccessRights"] = e["accessRights"].DeepClone(),
                ["SharingPermissionFlags"] = e["sharingPermissionFlags"]?.DeepClone()
            }).ToList();
        }

        // A folder permission's user: its display name, with the address it stands for.
        private JObject ExoFolderUser(string user)
        {
            ExoRecipient recipient = user == "Default" || user == "Anonymous" ? null : ExoRecipients().FirstOrDefault(r => IsExoIdentity(r, user));
            return new JObject
            {
                ["ToString"] = (string)recipient?.View["DisplayName"] ?? user,
                ["DisplayName"] = (string)recipient?.View["DisplayName"] ?? user,
                ["RecipientPrincipal"] = (string)recipient?.View["PrimarySmtpAddress"],
                ["UserType"] = recipient == null ? user : "Internal"
            };
        }

        private void ChangeFolderPermission(string verb, JObject parameters)
        {
            JArray entries = FolderPermissionState((string)parameters["Identity"], out ExoRecipient mailbox, out string folder);
            string user = (string)parameters["User"];
            if (user != "Default" && user != "Anonymous")
                user = (string)ExoRecipientByIdentity(new JObject { ["Identity"] = user }, r => r.Kind != "contact").View["PrimarySmtpAddress"];
            JObject entry = entries.OfType<JObject>().FirstOrDefault(e => string.Equals((string)e["user"], user, StringComparison.OrdinalIgnoreCase));

            if (verb == "Add" && entry != null)
                throw new ExoException("UserAlreadyExistsInPermissionEntryException", "An existing permission entry was found for user: " + user + ".");
            if (verb != "Add" && entry == null)
                throw new ExoException("UserNotFoundInPermissionEntryException", "There is no existing permission entry found for user: " + user + ".");
            if (verb == "Remove")
            {
                if (user == "Default" || user == "Anonymous")
                    throw new ExoException("InvalidOperationException", "The permission entry of " + user + " can't be removed.");
                entry.Remove();
                return;
            }
            if (entry == null)
                entries.Add(entry = new JObject { ["user"] = user });
            entry["accessRights"] = new JArray(ExoValues(parameters["AccessRights"]).ToArray());
            entry["sharingPermissionFlags"] = (string)parameters["SharingPermissionFlags"];
        }

        #endregion

        #region CLIXML

        // The output of a cmdlet as PowerShell serializes it: one list of objects with their properties.
        private static string ToExoCliXml(List<JObject> output)
        {
            XElement list = new XElement(psNamespace + "Obj", new XAttribute("RefId", "0"),
                new XElement(psNamespace + "TN", new XAttribute("RefId", "0"), new XElement(psNamespace + "T", "System.Collections.ArrayList"), new XElement(psNamespace + "T", "System.Object")),
                new XElement(psNamespace + "LST", output.Select(item => ToCliXmlValue(item, null))));
            return new XElement(psNamespace + "Objs", new XAttribute("Version", "1.1.0.1"), list).ToString(SaveOptions.DisableFormatting);
        }

        private static XElement ToCliXmlValue(JToken value, string name)
        {
            XElement element;
            switch (value?.Type ?? JTokenType.Null)
            {
                case JTokenType.Null:
                case JTokenType.Undefined:
                    element = new XElement(psNamespace + "Nil");
                    break;
                case JTokenType.Boolean:
                    element = new XElement(psNamespace + "B", XmlConvert.ToString((bool)value));
                    break;
                case JTokenType.Integer:
                    long number = (long)value;
                    element = number >= int.MinValue && number <= int.MaxValue ? new XElement(psNamespace + "I32", number) : new XElement(psNamespace + "I64", number);
                    break;
                case JTokenType.Date:
                    element = new XElement(psNamespace + "DT", XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind));
                    break;
                case JTokenType.Array:
                    element = new XElement(psNamespace + "Obj",
                        new XElement(psNamespace + "TN", new XElement(psNamespace + "T", "System.Collections.ArrayList")),
                        new XElement(psNamespace + "LST", value.Select(item => ToCliXmlValue(item, null))));
                    break;
                case JTokenType.Object:
                    JObject item = (JObject)value;
                    element = new XElement(psNamespace + "Obj",
                        item["ToString"] != null ? new XElement(psNamespace + "ToString", (string)item["ToString"]) : null,
                        new XElement(psNamespace + "Props", item.Properties().Where(p => p.Name != "ToString").Select(p => ToCliXmlValue(p.Value, p.Name))));
                    break;
                default:
                    // Exchange Online's GUID members (ExchangeGuid, Guid, ArchiveGuid ...) are typed as GUIDs.
                    element = new XElement(psNamespace + (name != null && name.EndsWith("Guid") && Guid.TryParse((string)value, out _) ? "G" : "S"), (string)value);
                    break;
            }
            if (name != null)
                element.Add(new XAttribute("N", name));
            return element;
        }

        #endregion
    }
}
