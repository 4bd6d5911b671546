using System.DirectoryServices;
using System.Threading;
using Licensing;
using 틳;

namespace Pririza.DorneTra.Directory
{
    /// <summary>
    /// One selected user: its directory entry with its cloud user, licences, photo and mailbox.
    /// </summary>
    public class RecipientProfile : ExchangeRecipient
    {
        internal RecipientProfile(DirectoryEntry entry, SynchronizationContext synchronizationContext, bool hasPhotoModule, bool pro)
            : base(entry, synchronizationContext, hasPhotoModule, pro)
        {
            DirectoryObject = entry;
        }

        internal DirectoryEntry DirectoryObject { get; private set; }

        internal LicenseCollection Licenses => licenses;

        internal ExchangeMailbox Mailbox => exchangeMailbox;

        /// <summary>
        /// Whether the user's mailbox is being created.
        /// </summary>
        internal bool IsNew => Creating;

        /// <summary>
        /// Whether the user has its cloud user in Microsoft 365.
        /// </summary>
        internal bool IsSynchronized => cloudUser != null;

        internal bool IsReadOnly => UserPrincipalName == null;

        /// <summary>
        /// Whether a usage location is known for the user, in the cloud or as the directory's country.
        /// </summary>
        internal bool HasCountry => usageLocation != null || !string.IsNullOrEmpty(GetValue<string>("c"));

        internal bool CanMailEnable => !mailboxExists && !Creating;

        internal bool IsRoomMailbox => isRoomMailbox;

        public string PreferredLanguage
        {
            get { return GetValue<string>("preferredLanguage"); }
            set { SetValue(string.IsNullOrEmpty(value) ? null : value, "preferredLanguage"); }
        }

        internal string[] ExtensionAttributes
        {
            get { return CustomAttributes; }
            set { CustomAttributes = value; }
        }

        /// <summary>
        /// The licence chosen in the new licence dialog, assigned with its plans on commit.
        /// </summary>
        internal string AssignLicense
        {
            get { return assignLicense; }
            set
            {
                assignLicense = value;
                Model.License license = value == null ? null : Licenses[value];
                if (license == null)
                    return;
                license.Enabled = true;
                foreach (ServicePlan plan in license)
                    plan.Enabled = plan.Active;
                OnPropertyChanged(nameof(AssignLicense));
            }
        }

        private string assignLicense;

        internal int AssignFeatureCount { get; set; }

        internal void Reload()
        {
            RefreshData();
        }
    }

    /// <summary>
    /// The product edition that the pages' cloud features need.
    /// </summary>
    internal sealed class Enterprise
    {
    }

    internal static class Edition<T> where T : class
    {
        /// <summary>
        /// Whether the product licence grants the edition: only a valid licence does.
        /// </summary>
        internal static bool IsActive()
        {
            return !Licensing.License.IsInvalid;
        }
    }
}
