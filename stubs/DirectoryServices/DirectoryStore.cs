// Stand-in for the domain controller behind ADSI: the directory is a JSON file (appSettings "DirectoryFile",
// or DirectoryStore.FilePath set in code) holding the objects by distinguished name, with AD's value types.
// Its "schema" names the attributes of LargeInteger syntax (read and written as ADSI's IADsLargeInteger
// COM object) and of octet-string syntax (byte[], base64 in the file); other values keep their JSON type
// (string, bool, int; an array is a multi-valued attribute).
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.DirectoryServices
{
	public static class DirectoryStore
	{
		const int NoSuchObject = unchecked((int)0x80072030);
		const int InvalidAttributeSyntax = unchecked((int)0x8007200B);
		static readonly object fileLock = new object();
		static string filePath;
		static string currentAccount;

		/// <summary>The directory file; by default the appSettings key DirectoryFile.</summary>
		public static string FilePath
		{
			get { return filePath ?? ConfigurationManager.AppSettings["DirectoryFile"]; }
			set { filePath = value; }
		}

		/// <summary>The sAMAccountName of the signed-in user; by default appSettings DirectoryAccount, else the OS user name.</summary>
		public static string CurrentAccount
		{
			get { return currentAccount ?? ConfigurationManager.AppSettings["DirectoryAccount"] ?? Environment.UserName; }
			set { currentAccount = value; }
		}

		static JObject Load()
		{
			if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
				throw new COMException("The server is not operational.", unchecked((int)0x8007203A));
			return JObject.Parse(File.ReadAllText(FilePath));
		}

		static JObject Find(JObject directory, string distinguishedName)
		{
			return directory["objects"].Children<JObject>().FirstOrDefault(o => string.Equals((string)o["distinguishedName"], distinguishedName, StringComparison.OrdinalIgnoreCase));
		}

		static string Syntax(JObject directory, string attribute)
		{
			var syntax = (JObject)directory["schema"];
			var entry = syntax?.Properties().FirstOrDefault(p => string.Equals(p.Name, attribute, StringComparison.OrdinalIgnoreCase));
			return (string)entry?.Value;
		}

		internal static Dictionary<string, List<object>> Read(string distinguishedName)
		{
			lock (fileLock)
			{
				JObject directory = Load();
				JObject item = Find(directory, distinguishedName) ?? throw new COMException("There is no such object on the server.", NoSuchObject);
				var result = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);
				foreach (JProperty p in item.Properties())
				{
					string syntax = Syntax(directory, p.Name);
					IEnumerable<JToken> values = p.Value.Type == JTokenType.Array ? p.Value.Children() : new[] { p.Value };
					result[p.Name] = values.Select(v => FromJson(v, syntax)).ToList();
				}
				return result;
			}
		}

		internal static void Write(string distinguishedName, IDictionary<string, List<object>> changes)
		{
			lock (fileLock)
			{
				JObject directory = Load();
				JObject item = Find(directory, distinguishedName) ?? throw new COMException("There is no such object on the server.", NoSuchObject);
				foreach (var change in changes)
				{
					string syntax = Syntax(directory, change.Key);
					if (change.Value.Count == 0)
						item.Remove(change.Key);
					else if (change.Value.Count == 1)
						item[change.Key] = ToJson(change.Value[0], syntax);
					else
						item[change.Key] = new JArray(change.Value.Select(v => ToJson(v, syntax)));
				}
				File.WriteAllText(FilePath, directory.ToString(Formatting.Indented));
			}
		}

		// The distinguished names of the objects whose attributes (in their text form) satisfy the match
		internal static List<string> Search(Func<Dictionary<string, List<object>>, bool> match)
		{
			lock (fileLock)
			{
				return Load()["objects"].Children<JObject>()
					.Where(o => match(o.Properties().ToDictionary(p => p.Name, p => (p.Value.Type == JTokenType.Array ? p.Value.Children().ToArray() : new[] { p.Value }).Select(v => (object)(string)v).ToList(), StringComparer.OrdinalIgnoreCase)))
					.Select(o => (string)o["distinguishedName"]).ToList();
			}
		}

		internal static string FindAccount(string samAccountName)
		{
			lock (fileLock)
			{
				return Load()["objects"].Children<JObject>().Where(o => string.Equals((string)o["sAMAccountName"], samAccountName, StringComparison.OrdinalIgnoreCase)).Select(o => (string)o["distinguishedName"]).FirstOrDefault();
			}
		}

		static object FromJson(JToken value, string syntax)
		{
			switch (syntax)
			{
				case "LargeInteger":
					return LargeInteger.Create((long)value);
				case "OctetString":
					return Convert.FromBase64String((string)value);
			}
			switch (value.Type)
			{
				case JTokenType.Boolean: return (bool)value;
				case JTokenType.Integer: return (int)value;
				default: return (string)value;
			}
		}

		static JToken ToJson(object value, string syntax)
		{
			if (syntax == "LargeInteger" && Marshal.IsComObject(value))
				return new JValue(LargeInteger.Value(value));
			if (syntax == "OctetString" && value is byte[] bytes)
				return new JValue(Convert.ToBase64String(bytes));
			if (syntax == null && (value is string || value is bool || value is int))
				return new JValue(value);
			throw new COMException("The attribute syntax specified to the directory service is invalid.", InvalidAttributeSyntax);
		}
	}
}
