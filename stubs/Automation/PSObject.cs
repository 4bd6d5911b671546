// Stand-in for System.Management.Automation.PSObject (Windows PowerShell 5.1 is not available under Mono):
// an object with named members, as the snap-in reads the results of the cmdlets it runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Management.Automation
{
    public class PSObject
    {
        public PSObject() : this(null) { }

        public PSObject(object obj)
        {
            ImmediateBaseObject = obj;
            Members = new PSMemberInfoCollection<PSMemberInfo>();
        }

        public object ImmediateBaseObject { get; }

        public object BaseObject => ImmediateBaseObject is PSObject inner ? inner.BaseObject : ImmediateBaseObject ?? this;

        public PSMemberInfoCollection<PSMemberInfo> Members { get; }

        public PSMemberInfoCollection<PSMemberInfo> Properties => Members;

        public override string ToString() => ImmediateBaseObject?.ToString() ?? string.Join("; ", Members.Select(m => m.Name + "=" + m.Value));
    }

    public abstract class PSMemberInfo
    {
        public string Name { get; protected set; }
        public abstract object Value { get; set; }
    }

    public class PSNoteProperty : PSMemberInfo
    {
        private object value;

        public PSNoteProperty(string name, object value)
        {
            Name = name;
            this.value = value;
        }

        public override object Value { get => value; set => this.value = value; }
    }

    public class PSMemberInfoCollection<T> : IEnumerable<T> where T : PSMemberInfo
    {
        private readonly List<T> members = new List<T>();

        // Members are found by name without regard to case, as in PowerShell; a missing one is null.
        public T this[string name] => members.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));

        public void Add(T member)
        {
            members.RemoveAll(m => string.Equals(m.Name, member.Name, StringComparison.OrdinalIgnoreCase));
            members.Add(member);
        }

        public IEnumerator<T> GetEnumerator() => members.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
