// Stand-in for System.Management.Automation.PowerShell (Windows PowerShell 5.1 is not available under
// Mono): a pipeline of commands; locally it runs the cmdlet the snap-in uses, ConvertFrom-Json, which
// turns JSON text into objects as PowerShell 5.1 does (objects become PSObjects with note properties,
// arrays object[], numbers Int32/Int64/Decimal, dates left as text). Runspace-bound commands are run by the runspace part.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation.Runspaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Management.Automation
{
    public sealed partial class PowerShell : IDisposable
    {
        private readonly List<Command> commands = new List<Command>();

        private PowerShell() { }

        public static PowerShell Create() => new PowerShell();

        public PowerShell AddCommand(string cmdlet)
        {
            commands.Add(new Command(cmdlet));
            return this;
        }

        public PowerShell AddArgument(object value)
        {
            commands.Last().Parameters.Add(new CommandParameter(null, value));
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            Collection<PSObject> results = null;
            InvokeInRunspace(ref results);
            if (results != null)
                return results;

            results = new Collection<PSObject>();
            foreach (Command command in commands)
            {
                if (!string.Equals(command.CommandText, "ConvertFrom-Json", StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException("The term '" + command.CommandText + "' is not recognized as the name of a cmdlet, function, script file, or operable program.");

                foreach (CommandParameter parameter in command.Parameters.Where(p => p.Name == null || string.Equals(p.Name, "InputObject", StringComparison.OrdinalIgnoreCase)))
                {
                    string json = parameter.Value?.ToString();
                    if (string.IsNullOrWhiteSpace(json))
                        continue;
                    JToken token;
                    using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                        token = JToken.ReadFrom(reader);
                    object value = ToPowerShell(token);
                    results.Add(value as PSObject ?? new PSObject(value));
                }
            }
            return results;
        }

        // The runspace part runs the commands remotely when the PowerShell has a runspace, setting results.
        partial void InvokeInRunspace(ref Collection<PSObject> results);

        private static object ToPowerShell(JToken value)
        {
            if (value is JObject members)
            {
                PSObject psObject = new PSObject();
                foreach (JProperty member in members.Properties())
                    psObject.Members.Add(new PSNoteProperty(member.Name, ToPowerShell(member.Value)));
                return psObject;
            }
            if (value is JArray items)
                return items.Select(ToPowerShell).ToArray();
            if (value.Type == JTokenType.Integer)
            {
                long number = (long)value;
                return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
            }
            return ((JValue)value).Value;
        }

        public void Dispose()
        {
            commands.Clear();
        }
    }
}
