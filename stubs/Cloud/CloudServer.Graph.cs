// Stand-in for Microsoft Graph (v1.0 and beta under graph/): the tenant's organization, domains,
// subscribed SKUs, users with their licences and photos, groups, contacts and directory objects,
// read from and written to the seeded tenant.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace DorneTra.Stubs.Cloud
{
    public partial class CloudServer
    {
        private static readonly string[] directoryCollections = { "users", "groups", "contacts" };

        partial void RegisterGraph()
        {
            AddRoute("graph", HandleGraph);
        }

        private void HandleGraph(HttpListenerContext context, string path, string user)
        {
            string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length < 2 || (segments[0] != "v1.0" && segments[0] != "beta"))
            {
                WriteError(context, 400, "BadRequest", "Invalid version: " + path);
                return;
            }
            segments = segments.Skip(1).ToArray();
            NameValueCollection query = ParseQuery(context.Request.Url.Query);
            string method = context.Request.HttpMethod;
            string resource = segments[0];

            if (resource == "me")
            {
                segments = new[] { "users", user }.Concat(segments.Skip(1)).ToArray();
                resource = "users";
            }

            if (method == "GET" && segments.Length == 1 && (resource == "organization" || resource == "domains" || resource == "subscribedSkus"))
            {
                JToken items = resource == "organization" ? new JArray(Tenant["organization"]) : Tenant[resource];
                WriteCollection(context, ((JArray)items).OfType<JObject>(), query);
                return;
            }

            if (resource == "directoryObjects" && segments.Length == 2 && method == "GET")
            {
                JObject found = directoryCollections.Select(c => FindObject(c, segments[1])).FirstOrDefault(o => o != null);
                WriteObject(context, found, segments[1], query);
                return;
            }

            if (!directoryCollections.Contains(resource))
            {
                WriteError(context, 400, "BadRequest", "Resource not found for the segment '" + resource + "'.");
                return;
            }

            if (segments.Length == 1)
            {
                if (method == "GET")
                    WriteCollection(context, ((JArray)Tenant[resource]).OfType<JObject>(), query);
                else
                    WriteError(context, 405, "Request_BadRequest", "Method not allowed.");
                return;
            }

            JObject item = FindObject(resource, segments[1]);
            if (item == null)
            {
                WriteError(context, 404, "Request_ResourceNotFound", "Resource '" + segments[1] + "' does not exist or one of its queried reference-property objects are not present.");
                return;
            }

            if (segments.Length == 2)
            {
                if (method == "GET")
                    WriteObject(context, item, segments[1], query);
                else if (method == "PATCH")
                {
                    foreach (JProperty property in JObject.Parse(ReadBody(context)).Properties())
                        item[property.Name] = property.Value;
                    WriteNoContent(context);
                }
                else
                    WriteError(context, 405, "Request_BadRequest", "Method not allowed.");
                return;
            }

            string action = segments[2];
            if (action == "photo" && resource == "users")
                HandlePhoto(context, item, method);
            else if (action == "assignLicense" && method == "POST" && resource == "users")
                AssignLicense(context, item);
            else if (segments.Length == 3 && method == "GET" && item[action] is JToken value && action != "photo")
            {
                if (value is JArray references && (action == "members" || action == "owners"))
                    WriteCollection(context, references.Select(r => directoryCollections.Select(c => FindObject(c, (string)r)).FirstOrDefault(o => o != null)).Where(o => o != null), query);
                else
                    WriteJson(context, 200, new JObject { ["value"] = value });
            }
            else
                WriteError(context, 400, "BadRequest", "Resource not found for the segment '" + action + "'.");
        }

        private JObject FindObject(string collection, string idOrName)
        {
            return ((JArray)Tenant[collection]).OfType<JObject>().FirstOrDefault(o =>
                string.Equals((string)o["id"], idOrName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals((string)o["userPrincipalName"], idOrName, StringComparison.OrdinalIgnoreCase));
        }

        private void WriteObject(HttpListenerContext context, JObject item, string id, NameValueCollection query)
        {
            if (item == null)
                WriteError(context, 404, "Request_ResourceNotFound", "Resource '" + id + "' does not exist or one of its queried reference-property objects are not present.");
            else
                WriteJson(context, 200, Select(item, query["$select"]));
        }

        private void WriteCollection(HttpListenerContext context, IEnumerable<JObject> items, NameValueCollection query)
        {
            IEnumerable<JObject> result = items;
            string filter = query["$filter"];
            if (!string.IsNullOrEmpty(filter))
            {
                List<JObject> matched = new List<JObject>();
                foreach (JObject item in result)
                {
                    bool? match = Matches(item, filter);
                    if (match == null)
                    {
                        WriteError(context, 400, "Request_UnsupportedQuery", "Unsupported query: " + filter);
                        return;
                    }
                    if (match.Value)
                        matched.Add(item);
                }
                result = matched;
            }
            if (int.TryParse(query["$top"], out int top))
                result = result.Take(top);
            WriteJson(context, 200, new JObject { ["value"] = new JArray(result.Select(i => Select(i, query["$select"]))) });
        }

        // The object with only the selected properties (all but internal ones when none are selected).
        private static JObject Select(JObject item, string select)
        {
            JObject copy = new JObject();
            string[] names = string.IsNullOrEmpty(select) ? null : select.Split(',').Select(n => n.Trim()).ToArray();
            foreach (JProperty property in item.Properties())
            {
                if (names == null ? property.Name != "photo" && property.Name != "members" && property.Name != "owners"
                                  : names.Contains(property.Name, StringComparer.OrdinalIgnoreCase))
                    copy[property.Name] = property.Value.DeepClone();
            }
            return copy;
        }

        private static readonly Regex clausePattern = new Regex(
            @"^\s*(?:(?<s>startswith)\((?<p>\w+),\s*'(?<v>(?:[^']|'')*)'\)|(?<p>\w+)\s+eq\s+(?:'(?<v>(?:[^']|'')*)'|(?<b>true|false|null))|(?<p>\w+)\s+in\s+\((?<l>(?:\s*'(?:[^']|'')*'\s*,?)*)\))\s*$",
            RegexOptions.IgnoreCase);

        // Evaluates an OData filter of clauses (startswith, eq, in) joined by "or" and "and"; null if unsupported.
        private static bool? Matches(JObject item, string filter)
        {
            bool any = false;
            foreach (string alternative in SplitOutsideQuotes(filter, " or "))
            {
                bool all = true;
                foreach (string clause in SplitOutsideQuotes(alternative, " and "))
                {
                    string text = clause.Trim();
                    Match match = clausePattern.Match(text);
                    if (!match.Success && text.StartsWith("(") && text.EndsWith(")"))
                        match = clausePattern.Match(text.Substring(1, text.Length - 2));
                    if (!match.Success)
                        return null;
                    string actual = item[match.Groups["p"].Value]?.Type == JTokenType.Null ? null : item[match.Groups["p"].Value]?.ToString();
                    bool result;
                    if (match.Groups["l"].Success)
                        result = Regex.Matches(match.Groups["l"].Value, "'((?:[^']|'')*)'").Cast<Match>()
                            .Any(m => string.Equals(m.Groups[1].Value.Replace("''", "'"), actual, StringComparison.OrdinalIgnoreCase));
                    else if (match.Groups["b"].Success)
                        result = string.Equals(match.Groups["b"].Value == "null" ? null : match.Groups["b"].Value, actual, StringComparison.OrdinalIgnoreCase);
                    else if (match.Groups["s"].Success)
                        result = actual != null && actual.StartsWith(match.Groups["v"].Value.Replace("''", "'"), StringComparison.OrdinalIgnoreCase);
                    else
                        result = string.Equals(match.Groups["v"].Value.Replace("''", "'"), actual, StringComparison.OrdinalIgnoreCase);
                    all &= result;
                }
                any |= all;
            }
            return any;
        }

        private static IEnumerable<string> SplitOutsideQuotes(string text, string separator)
        {
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\'')
                    quoted = !quoted;
                else if (!quoted && string.Compare(text, i, separator, 0, separator.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    yield return text.Substring(start, i - start);
                    start = i + separator.Length;
                    i = start - 1;
                }
            }
            yield return text.Substring(start);
        }

        private void HandlePhoto(HttpListenerContext context, JObject user, string method)
        {
            if (method == "PUT")
            {
                user["photo"] = Convert.ToBase64String(ReadBytes(context));
                WriteNoContent(context);
            }
            else if ((string)user["photo"] is string photo && photo.Length > 0)
                WriteBytes(context, 200, Convert.FromBase64String(photo), "image/jpeg");
            else
                WriteError(context, 404, "ImageNotFound", "The photo wasn't found.");
        }

        // assignLicense: adds and removes SKUs of a user, checking the SKU, the usage location and free units.
        private void AssignLicense(HttpListenerContext context, JObject user)
        {
            JObject body = JObject.Parse(ReadBody(context));
            JArray skus = (JArray)Tenant["subscribedSkus"];
            JArray assigned = (JArray)user["assignedLicenses"];
            JArray states = (JArray)user["licenseAssignmentStates"];
            JArray add = body["addLicenses"] as JArray ?? new JArray();
            JArray remove = body["removeLicenses"] as JArray ?? new JArray();

            foreach (JToken license in add)
            {
                JObject sku = skus.OfType<JObject>().FirstOrDefault(s => (string)s["skuId"] == (string)license["skuId"]);
                if (sku == null)
                {
                    WriteError(context, 400, "Request_BadRequest", "License " + license["skuId"] + " does not correspond to a valid company License.");
                    return;
                }
                if (string.IsNullOrEmpty((string)user["usageLocation"]))
                {
                    WriteError(context, 400, "Request_BadRequest", "License assignment cannot be done for user with invalid usage location.");
                    return;
                }
                bool isNew = !assigned.Any(a => (string)a["skuId"] == (string)sku["skuId"]);
                if (isNew && (int)sku["consumedUnits"] >= (int)sku["prepaidUnits"]["enabled"])
                {
                    WriteError(context, 400, "Request_BadRequest", "Subscription " + sku["skuPartNumber"] + " has no more licenses available.");
                    return;
                }
            }

            foreach (JToken skuId in remove)
            {
                JToken existing = assigned.FirstOrDefault(a => (string)a["skuId"] == (string)skuId);
                if (existing == null)
                {
                    WriteError(context, 400, "Request_BadRequest", "User does not have a corresponding license " + skuId + ".");
                    return;
                }
                existing.Remove();
                states.FirstOrDefault(s => (string)s["skuId"] == (string)skuId)?.Remove();
                skus.OfType<JObject>().First(s => (string)s["skuId"] == (string)skuId)["consumedUnits"] = (int)skus.OfType<JObject>().First(s => (string)s["skuId"] == (string)skuId)["consumedUnits"] - 1;
            }

            foreach (JToken license in add)
            {
                JObject sku = skus.OfType<JObject>().First(s => (string)s["skuId"] == (string)license["skuId"]);
                JArray disabled = license["disabledPlans"] as JArray ?? new JArray();
                JToken existing = assigned.FirstOrDefault(a => (string)a["skuId"] == (string)sku["skuId"]);
                if (existing == null)
                {
                    assigned.Add(new JObject { ["skuId"] = sku["skuId"], ["disabledPlans"] = disabled });
                    states.Add(new JObject { ["skuId"] = sku["skuId"], ["disabledPlans"] = disabled.DeepClone(), ["assignedByGroup"] = null, ["state"] = "Active", ["error"] = "None" });
                    sku["consumedUnits"] = (int)sku["consumedUnits"] + 1;
                }
                else
                {
                    existing["disabledPlans"] = disabled;
                    JToken state = states.FirstOrDefault(s => (string)s["skuId"] == (string)sku["skuId"] && s["assignedByGroup"].Type == JTokenType.Null);
                    if (state != null)
                        state["disabledPlans"] = disabled.DeepClone();
                }
            }

            WriteJson(context, 200, Select(user, null));
        }
    }
}
