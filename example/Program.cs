// Plays Active Directory Users and Computers for the snap-in, and no more: it reads the class of each
// directory object named on the command line, hands MMC the DSOBJECTNAMES data of the selection, and MMC
// (the stand-in) opens the property sheet of the extension registered for that class.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.ManagementConsole.Advanced;

namespace DorneTra.Example
{
    internal static class Program
    {
        // The node types of Active Directory Users and Computers: the schemaIDGUID of each object class.
        private static readonly Dictionary<string, Guid> nodeTypes = new Dictionary<string, Guid>
        {
            { "user", new Guid("bf967aba-0de6-11d0-a285-00aa003049e2") },
            { "group", new Guid("bf967a9c-0de6-11d0-a285-00aa003049e2") },
            { "contact", new Guid("5cb41ed0-0e4c-11d0-a286-00aa003049e2") }
        };

        // The namespace of Active Directory Users and Computers, named in DSOBJECTNAMES.
        private static readonly Guid dsAdminNamespace = new Guid("e355e538-1c2e-11d0-8c37-00c04fd8fe93");

        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: DorneTra.Example.exe \"DISTINGUISHED NAME\" [...]");
                return;
            }
            // The snap-in's settings that name the stand-ins, from this start's configuration.
            var settings = (ApplicationSettingsBase)typeof(틳.UserSheetExtension).Assembly.GetType("Pririza.DorneTra.Properties.Settings").GetProperty("Default").GetValue(null);
            foreach (string key in ConfigurationManager.AppSettings.AllKeys.Where(k => k.StartsWith("Settings.")))
                settings[key.Substring("Settings.".Length)] = ConfigurationManager.AppSettings[key];

            DirectoryEntry[] selection = args.Select(dn => new DirectoryEntry("LDAP://" + dn)).ToArray();
            string title = (selection.Length == 1 ? selection[0].Properties["name"].Value : "Multiple Objects") + " Properties";
            var data = new Dictionary<string, byte[]> { { "DsObjectNames", DsObjectNames(selection) } };

            Application.EnableVisualStyles();
            // The console window of Active Directory Users and Computers, open behind the property sheet as in MMC.
            new Form { Text = "Active Directory Users and Computers" }.Show();
            Application.Run(PropertySheet.Open(typeof(틳.UserSheetExtension).Assembly, nodeTypes[selection[0].SchemaClassName], title, data));
        }

        // DSOBJECTNAMES: the namespace, the count, then per object its flags, provider flags and the offsets of
        // its ADsPath and class name, which follow as UTF-16 strings.
        private static byte[] DsObjectNames(DirectoryEntry[] selection)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream, Encoding.Unicode))
            {
                writer.Write(dsAdminNamespace.ToByteArray());
                writer.Write((uint)selection.Length);
                int offset = 20 + 16 * selection.Length;
                var strings = new List<string>();
                foreach (DirectoryEntry entry in selection)
                {
                    writer.Write(0u);
                    writer.Write(0u);
                    foreach (string text in new[] { entry.Path, entry.SchemaClassName })
                    {
                        writer.Write((uint)offset);
                        strings.Add(text);
                        offset += 2 * (text.Length + 1);
                    }
                }
                foreach (string text in strings)
                    writer.Write(Encoding.Unicode.GetBytes(text + "\0"));
                return stream.ToArray();
            }
        }
    }
}
