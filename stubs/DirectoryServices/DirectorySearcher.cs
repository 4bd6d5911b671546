// Stand-in for System.DirectoryServices.DirectorySearcher (an LDAP search of the domain): finds the objects
// of the directory file of DirectoryStore that match an LDAP filter of (&...), (|...), (!...) and
// (attribute=value) items, where value may hold * wildcards and \XX escapes.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.DirectoryServices
{
	public class DirectorySearcher : IDisposable
	{
		public DirectorySearcher(string filter)
		{
			Filter = filter;
		}

		public string Filter { get; set; }

		public SearchResultCollection FindAll()
		{
			int position = 0;
			Func<Dictionary<string, List<object>>, bool> match = Parse(Filter.Trim(), ref position);
			return new SearchResultCollection(DirectoryStore.Search(match).Select(dn => new SearchResult(dn)).ToList());
		}

		public void Dispose()
		{
		}

		static Func<Dictionary<string, List<object>>, bool> Parse(string filter, ref int position)
		{
			if (filter[position] != '(') throw new ArgumentException("The search filter is invalid: " + filter);
			position++;
			char kind = filter[position];
			Func<Dictionary<string, List<object>>, bool> result;
			if (kind == '&' || kind == '|' || kind == '!')
			{
				position++;
				var parts = new List<Func<Dictionary<string, List<object>>, bool>>();
				while (filter[position] == '(') parts.Add(Parse(filter, ref position));
				if (kind == '&') result = o => parts.All(p => p(o));
				else if (kind == '|') result = o => parts.Any(p => p(o));
				else result = o => !parts[0](o);
			}
			else
			{
				int end = filter.IndexOf(')', position);
				string item = filter.Substring(position, end - position);
				position = end;
				int equals = item.IndexOf('=');
				string attribute = item.Substring(0, equals);
				string pattern = "^" + string.Join(".*", item.Substring(equals + 1).Split('*').Select(part => Regex.Escape(Unescape(part)))) + "$";
				var regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
				result = o => o.TryGetValue(attribute, out var values) && values.Any(v => regex.IsMatch(Convert.ToString(v, CultureInfo.InvariantCulture)));
			}
			if (filter[position] != ')') throw new ArgumentException("The search filter is invalid: " + filter);
			position++;
			return result;
		}

		static string Unescape(string value)
		{
			var bytes = new List<byte>();
			for (int i = 0; i < value.Length; i++)
			{
				if (value[i] == '\\' && i + 2 < value.Length)
				{
					bytes.Add(Convert.ToByte(value.Substring(i + 1, 2), 16));
					i += 2;
				}
				else bytes.AddRange(Encoding.UTF8.GetBytes(value[i].ToString()));
			}
			return Encoding.UTF8.GetString(bytes.ToArray());
		}
	}

	public class SearchResultCollection : IEnumerable, IDisposable
	{
		readonly List<SearchResult> results;

		internal SearchResultCollection(List<SearchResult> results)
		{
			this.results = results;
		}

		public IEnumerator GetEnumerator() => results.GetEnumerator();

		public void Dispose()
		{
		}
	}

	public class SearchResult
	{
		readonly string distinguishedName;

		internal SearchResult(string distinguishedName)
		{
			this.distinguishedName = distinguishedName;
		}

		public DirectoryEntry GetDirectoryEntry() => new DirectoryEntry("LDAP://" + distinguishedName);
	}
}
