using Pririza.DorneTra.Directory;
using 틳;

namespace Pririza.DorneTra.ActiveDirectory
{
    /// <summary>
    /// The online archive attributes of a selected user's directory object.
    /// </summary>
    internal class ArchiveAttributes
    {
        private readonly RecipientProfile user;

        private ArchiveAttributes(RecipientProfile user)
        {
            this.user = user;
        }

        public static explicit operator ArchiveAttributes(RecipientProfile user) => new ArchiveAttributes(user);

        /// <summary>
        /// Whether the directory asks for the archive to be provisioned.
        /// </summary>
        internal bool GetProvisionArchive() => user.provisionArchive;

        /// <summary>
        /// Whether the directory asks for the archive to be deprovisioned.
        /// </summary>
        internal bool GetDeprovisionArchive() => user.deprovisionArchive;

        internal void SetArchiveGuid(byte[] archiveGuid) => user.msExchArchiveGUID = archiveGuid;

        internal void SetDisabledArchiveGuid(byte[] disabledArchiveGuid) => user.msExchDisabledArchiveGUID = disabledArchiveGuid;

        internal byte[] GetDisabledArchiveGuid() => user.msExchDisabledArchiveGUID;
    }

    internal static class RecipientArchive
    {
        internal static ExchangeMailbox GetMailbox(this RecipientProfile user) => user.Mailbox;

        internal static void SetArchiveName(this RecipientProfile user, string archiveName) => user.msExchArchiveName = archiveName;

        internal static byte[] GetArchiveGuid(this RecipientProfile user) => user.msExchArchiveGUID;

        internal static string GetArchiveName(this RecipientProfile user) => user.msExchArchiveName;
    }
}
