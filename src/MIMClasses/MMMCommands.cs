/*
 * Copies a PowerShell Command's text and parameters into plain objects so Json.NET can serialize
 * them. ToString yields nested JSON in which CmdletInput holds CmdletName and a Parameters object
 * keyed by parameter name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Management.Automation.Runspaces;

namespace MIMClasses
{
    class MMMCommand
    {

        private MMMCmdletInput cmdletInput;

        public MMMCmdletInput CmdletInput
        {
            get { return this.cmdletInput; }
            set { this.cmdletInput = value; }
        }
        public MMMCommand(Command command)
        {
            CmdletInput = new MMMCmdletInput(command);
        }
        /// <summary>
        /// Json.NET serializes the public properties, giving output shaped like
        /// {"CmdletInput":{"CmdletName":...,"Parameters":{...}}}.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    class MMMCmdletInput
    {
        private string cmdletName;
        private Dictionary<string, object> parameters;

        public string CmdletName
        {
            get { return this.cmdletName; }
            set { this.cmdletName = value; }
        }
        public Dictionary<string, object> Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }
        public MMMCmdletInput(Command command)
        {
            this.CmdletName = command.CommandText;
            this.Parameters = new Dictionary<string, object>();
            // Dictionary.Add throws ArgumentException if the command carries the same parameter
            // name twice.
            foreach (CommandParameter parameter in command.Parameters)
                this.Parameters.Add(parameter.Name, parameter.Value);
        }
    }
}
