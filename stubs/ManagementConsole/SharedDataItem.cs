// Stand-in for Microsoft.ManagementConsole.SharedDataItem of the MMC 3.0 SDK (Windows only): one clipboard
// format of the data that the primary snap-in (Active Directory Users and Computers) shares with an
// extension; the property sheet hands the extension the bytes of that format (e.g. DSOBJECTNAMES).
namespace Microsoft.ManagementConsole
{
    public sealed class SharedDataItem
    {
        private byte[] data;

        public SharedDataItem(string clipboardFormatId)
        {
            ClipboardFormatId = clipboardFormatId;
        }

        public string ClipboardFormatId { get; }

        public byte[] GetData()
        {
            return data;
        }

        public void SetData(byte[] data)
        {
            this.data = data;
        }
    }
}
