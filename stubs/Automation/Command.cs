// Stand-in for System.Management.Automation.Runspaces.Command (Windows PowerShell 5.1 is not available
// under Mono): a cmdlet name with its named parameters.
using System.Collections.ObjectModel;

namespace System.Management.Automation.Runspaces
{
    public class Command
    {
        public Command(string command)
        {
            CommandText = command;
        }

        public string CommandText { get; }

        public CommandParameterCollection Parameters { get; } = new CommandParameterCollection();

        public override string ToString() => CommandText;
    }

    public class CommandParameter
    {
        public CommandParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class CommandParameterCollection : Collection<CommandParameter>
    {
        public void Add(string name) => Add(new CommandParameter(name, true));

        public void Add(string name, object value) => Add(new CommandParameter(name, value));
    }
}
