using System.Collections.Generic;
using System.Linq;
using Licensing;
using Model;
using Pririza.DorneTra.Directory;

namespace 틳
{
    /// <summary>
    /// A user page: the control bound to the user selection.
    /// </summary>
    public interface IUserPage
    {
        UserCollection Users { get; set; }

        void DataBind();
    }

    public partial class UserCollection
    {
        static UserCollection()
        {
            PropertyChangedEvents.Register(typeof(UserCollection), typeof(RecipientProfile), typeof(ExchangeMailbox));
        }

        /// <summary>
        /// The licences of the first selected user, which the services tree shows and changes.
        /// </summary>
        internal LicenseCollection Modules()
        {
            return Licenses;
        }

        /// <summary>
        /// The units of the licence that the selected users who lack it would take.
        /// </summary>
        internal int RequiredUnits(string license)
        {
            return Count - GetRecipientCount(license);
        }

        internal IEnumerable<License> AvailableLicenses()
        {
            return Licenses;
        }

        /// <summary>
        /// Gives the selected users exactly the given licences; a licence newly given comes with its active plans.
        /// </summary>
        internal void SetLicenses(IEnumerable<string> licenses)
        {
            foreach (License license in Licenses)
            {
                bool enabled = licenses.Contains(license.PartNumber);
                if (enabled && !license.Enabled)
                {
                    foreach (ServicePlan plan in license)
                        plan.Enabled = plan.Active;
                }
                license.Enabled = enabled;
            }
            Replicate();
        }

        /// <summary>
        /// Gives the other selected users the licences and plans of the first.
        /// </summary>
        internal void Replicate()
        {
            for (int i = 1; i < Count; i++)
                this[i].Licenses.CopyFrom(Licenses);
            NotifyDataChanged();
        }

        /// <summary>
        /// The preferred language as the culture list binds it: a list without a selection leaves it as it is.
        /// </summary>
        public object Culture
        {
            get { return PreferredLanguage; }
            set
            {
                if (value is string language && language != PreferredLanguage)
                    PreferredLanguage = language;
            }
        }

        internal void SetUserType(string type)
        {
            CreateMailboxes(type);
        }
    }
}
