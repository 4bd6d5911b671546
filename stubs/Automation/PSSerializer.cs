// Stand-in for System.Management.Automation.PSSerializer (Windows PowerShell 5.1 is not available under Mono):
// Deserialize turns CLIXML, as the Exchange admin API returns its results, back into PSObjects.
// It reads the part of CLIXML that such results use: Objs/Obj with Props and MS, the primitive
// elements S, I32, I64, B, DT, G, BA, Nil, lists as LST/AL (an ArrayList base object), and ToString.
using System.Collections;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace System.Management.Automation
{
    public static class PSSerializer
    {
        public static object Deserialize(string source)
        {
            XElement root = XElement.Parse(source);
            object[] items = root.Elements().Select(Read).ToArray();
            return items.Length == 1 ? items[0] : items;
        }

        private static object Read(XElement element)
        {
            string text = element.Value;
            switch (element.Name.LocalName)
            {
                case "S": return text;
                case "I32": return XmlConvert.ToInt32(text);
                case "I64": return XmlConvert.ToInt64(text);
                case "B": return XmlConvert.ToBoolean(text);
                case "DT": return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
                case "G": return new Guid(text);
                case "BA": return Convert.FromBase64String(text);
                case "Nil": return null;
                case "Obj": return ReadObject(element);
                default: throw new XmlException("Unsupported CLIXML element " + element.Name.LocalName + ".");
            }
        }

        private static PSObject ReadObject(XElement element)
        {
            XElement list = element.Elements().FirstOrDefault(e => e.Name.LocalName == "LST" || e.Name.LocalName == "AL");
            XElement toString = element.Elements().FirstOrDefault(e => e.Name.LocalName == "ToString");
            object baseObject = list != null ? new ArrayList(list.Elements().Select(Read).ToArray()) : toString?.Value;

            var result = new PSObject(baseObject);
            foreach (XElement member in element.Elements().Where(e => e.Name.LocalName == "Props" || e.Name.LocalName == "MS").SelectMany(e => e.Elements()))
            {
                result.Members.Add(new PSNoteProperty((string)member.Attribute("N"), Read(member)));
            }
            return result;
        }
    }
}
