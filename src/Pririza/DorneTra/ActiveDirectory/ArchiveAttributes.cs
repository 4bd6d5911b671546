using Pririza.DorneTra.Directory;
using 틳;

namespace Pririza.DorneTra.ActiveDirectory
{
    /// <summary>
    /// The online archive attributes of a selected user's directory object.
    /// </summary>
    internal class 튘
    {
        private readonly RecipientProfile user;

        private 튘(RecipientProfile user)
        {
            this.user = user;
        }

        public static explicit operator 튘(RecipientProfile user) => new 튘(user);

        /// <summary>
        /// Whether the directory asks for the archive to be provisioned.
        /// </summary>
        internal bool 튉() => user.provisionArchive;

        /// <summary>
        /// Whether the directory asks for the archive to be deprovisioned.
        /// </summary>
        internal bool 튰() => user.deprovisionArchive;

        internal void 틳(byte[] archiveGuid) => user.msExchArchiveGUID = archiveGuid;

        internal void 틝(byte[] disabledArchiveGuid) => user.msExchDisabledArchiveGUID = disabledArchiveGuid;

        internal byte[] 틪() => user.msExchDisabledArchiveGUID;
    }

    internal static class RecipientArchive
    {
        internal static 팂 튊(this RecipientProfile user) => user.Mailbox;

        internal static void 팄(this RecipientProfile user, string archiveName) => user.msExchArchiveName = archiveName;

        internal static byte[] 튩(this RecipientProfile user) => user.msExchArchiveGUID;

        internal static string 틋(this RecipientProfile user) => user.msExchArchiveName;
    }
}
