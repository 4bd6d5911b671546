// Stand-in for System.DirectoryServices.DirectoryEntry (ADSI's LDAP provider): an object of the directory
// file of DirectoryStore, bound by its path "LDAP://[server/]distinguished name". The attributes are read on
// first use and written back by CommitChanges, or at once when UsePropertyCache is false.
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices
{
	public class DirectoryEntry : IDisposable
	{
		PropertyCollection properties;

		static DirectoryEntry()
		{
			LargeInteger.Load();
		}

		public DirectoryEntry(string path)
		{
			Path = path;
		}

		public string Path { get; }

		public bool UsePropertyCache { get; set; } = true;

		internal string DistinguishedName
		{
			get
			{
				string name = Path;
				if (name.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
				{
					name = name.Substring(7);
					int server = name.IndexOf('/');
					if (server >= 0) name = name.Substring(server + 1);
				}
				return name;
			}
		}

		public PropertyCollection Properties
		{
			get
			{
				if (properties == null) RefreshCache();
				return properties;
			}
		}

		public string SchemaClassName
		{
			get { return (Properties["objectClass"].Value as object[])?.Last() as string ?? Properties["objectClass"].Value as string; }
		}

		public void RefreshCache()
		{
			properties = new PropertyCollection(this, DirectoryStore.Read(DistinguishedName));
		}

		public void CommitChanges()
		{
			if (properties == null) return;
			var changes = properties.Changed.ToDictionary(p => p.PropertyName, p => p.Values, StringComparer.OrdinalIgnoreCase);
			if (changes.Count > 0) DirectoryStore.Write(DistinguishedName, changes);
			foreach (var p in properties.Changed.ToList()) p.IsChanged = false;
		}

		public void Dispose()
		{
		}
	}

	public class PropertyCollection
	{
		readonly DirectoryEntry entry;
		readonly Dictionary<string, PropertyValueCollection> values = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

		internal PropertyCollection(DirectoryEntry entry, Dictionary<string, List<object>> read)
		{
			this.entry = entry;
			foreach (var item in read) values[item.Key] = new PropertyValueCollection(entry, item.Key, item.Value);
		}

		internal IEnumerable<PropertyValueCollection> Changed => values.Values.Where(v => v.IsChanged);

		public PropertyValueCollection this[string propertyName]
		{
			get
			{
				if (!values.TryGetValue(propertyName, out var result))
					values[propertyName] = result = new PropertyValueCollection(entry, propertyName, new List<object>());
				return result;
			}
		}
	}

	public class PropertyValueCollection
	{
		readonly DirectoryEntry entry;

		internal PropertyValueCollection(DirectoryEntry entry, string propertyName, List<object> values)
		{
			this.entry = entry;
			PropertyName = propertyName;
			Values = values;
		}

		internal List<object> Values { get; private set; }

		internal bool IsChanged { get; set; }

		public string PropertyName { get; }

		public object Value
		{
			get
			{
				if (Values.Count == 0) return null;
				if (Values.Count == 1) return Values[0];
				return Values.ToArray();
			}
			set
			{
				var values = new List<object>();
				if (value is Array array && !(value is byte[]))
					values.AddRange(array.Cast<object>());
				else if (value != null)
					values.Add(value);
				Values = values;
				IsChanged = true;
				if (!entry.UsePropertyCache) entry.CommitChanges();
			}
		}
	}
}
