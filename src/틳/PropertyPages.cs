/*
 * Supplies MMC property pages that host a WinForms control bound to a selection of contacts,
 * groups or users, and enable or disable it by license state. Each page creates its control in the
 * constructor, wraps it in a PageLicenseGuard and subscribes to the static License events.
 * OnInitialize binds the control and turns the selection's DataChanged event into the page's Dirty
 * flag. Activation may first show the settings dialog, then checks the license and runs the update
 * and expiration checks. Apply and OK both go through SaveChanges, which commits the selection
 * synchronously and restores Dirty on failure.
 */
using Microsoft.ManagementConsole;
using System;
using System.Management.Automation;
using System.Windows.Forms;
using System.Threading.Tasks;

using Pririza.DorneTra;
using Pririza.DorneTra.Licensing;
using Pririza.DorneTra.Operation_Pages;
using Pririza.DorneTra.Properties;

namespace 틳
{
    /// <summary>
    /// Switches one control's Enabled state from the stored license settings and the License class;
    /// each page owns one guard wrapping its page control.
    /// </summary>
    internal class PageLicenseGuard
    {
        
        private Control control;

        public PageLicenseGuard(Control control)
        {
            this.control = control;
        }

        /// <summary>
        /// Enables the control when any of three tests passes, tried left to right: the
        /// grace-period signature verifies for the tenant and grace period joined by a.hz.튊틂(),
        /// Expires equals a.hz.튊튭(), or Expires parsed with format a.hz.튒() is not earlier than
        /// now. Any exception, such as an Expires string that ParseExact rejects, disables it.
        /// </summary>
        internal void ApplyExpiration()
        {
            try
            {
                if ((Token.VerifyHash(Settings.Default.Tenant + a.hz.튊틂() + Settings.Default.GracePeriod, Settings.Default.GracePeriodSignature) || (Settings.Default.Expires == a.hz.튊튭())) || (DateTime.ParseExact(Settings.Default.Expires, a.hz.튒(), System.Globalization.CultureInfo.InvariantCulture).CompareTo(DateTime.Now) >= 0))
                {
                    this.control.Enabled = true;
                }
                else
                {
                    this.control.Enabled = false;
                }

            }
            catch (Exception)
            {
                this.control.Enabled = false;
            }
        }

        /// <summary>
        /// Unlike CheckValid, this also re-enables the control when the license is valid.
        /// </summary>
        internal void ApplyValidity()
        {
            if (License.IsInvalid)
            {
                this.control.Enabled = false;
                return;
            }
            this.control.Enabled = true;
        }

        /// <summary>
        /// Leaves the control alone when the license is valid; when invalid it disables the control
        /// if there is one, calls Expiration.Check(true) and returns false so callers skip their
        /// work.
        /// </summary>
        internal Boolean CheckValid()
        {
            if (License.IsInvalid)
            {
                if (this.control != null)
                {
                    this.control.Enabled = false;
                }
                Expiration.Check(true);
                return false;
            }
            return true;
        }
     }
    

    /// <summary>
    /// Page for contact objects; T must be a user control implementing IContactDataPanel with a
    /// parameterless constructor, which becomes the page body.
    /// </summary>
    internal class ContactPropertyPage<T> : PropertyPage where T : UserControl, IContactDataPanel, new()
    {
        private T PageControl
        {
            // The cast holds because the constructor assigns a new T to Control.
            get { return (T)this.Control; }
        }
        
        private ContactSelection contacts;

        private bool isActive;

        /// <summary>
        /// Set true in OnSetActive and false in OnKillActive.
        /// </summary>
        protected bool IsActive
        {
            get { return isActive; }
            private set { isActive = value; }
        }

        
        private PageLicenseGuard guard;

        /// <summary>
        /// Order matters: the control must exist before the guard wraps it, and ApplyExpiration
        /// runs last so the page starts enabled or disabled from the stored expiry settings.
        /// </summary>
        public ContactPropertyPage(string title, ContactSelection contacts)
        {
            this.Title = title;
            this.contacts = contacts;

            this.Control = new T();
            this.guard = new PageLicenseGuard(this.PageControl);
            UiHelper.SetDefaultBackColor(this.PageControl);

            License.ShowExpirationNotice += new EventHandler(this.OnShowExpirationNotice);
            License.DisablePropertyPage += new EventHandler(this.OnDisablePropertyPage);
            this.guard.ApplyExpiration();
        }

        /// <summary>
        /// DataChanged is hooked before DataBind, so changes raised during binding already mark the
        /// page dirty. Failures are reported without being rethrown, which leaves the page unbound.
        /// </summary>
        protected override void OnInitialize()
        {
            try
            {

                this.PageControl.Dock = DockStyle.Fill;
                this.PageControl.Contacts = this.contacts;
                this.contacts.DataChanged += new System.EventHandler(this.OnDataChanged);
                this.PageControl.DataBind();            
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e, false);
            }
        }

        /// <summary>
        /// Re-runs the license check whenever License raises ShowExpirationNotice, disabling the
        /// control if the license is invalid.
        /// </summary>
        private void OnShowExpirationNotice(object sender, EventArgs args)
        {
            this.CheckLicense();
        }

        private void OnDisablePropertyPage(object sender, EventArgs args)
        {
            guard.ApplyValidity();
        }

        /// <summary>
        /// When either token cache setting is empty the settings dialog opens first, and any result
        /// but OK ends activation there; an invalid license also ends it before the update and
        /// expiration checks.
        /// </summary>
        protected override void OnSetActive()
        {
            this.IsActive = true;
            if (String.IsNullOrEmpty(Settings.Default.TokenCacheExo) || String.IsNullOrEmpty(Settings.Default.TokenCacheGraph))
            {
                if (frmSettings.Execute() != DialogResult.OK)
                {
                    return;
                }
            }
            if (!this.CheckLicense())
            {
                return;
            }
            Update.Check();
            Expiration.Check(false);
        }

        protected override bool OnKillActive()
        {
            this.IsActive = false;
            return base.OnKillActive();
        }

        protected override bool OnApply()
        {
            return this.SaveChanges(false);
        }

        protected override Boolean OnOK()
        {
            return this.SaveChanges(true);
        }

        /// <summary>
        /// closing is true only from OnOK, and the selection is told it is closing only when this
        /// is also the sole ContactSheetExtension; with two contact sheets open, OK commits with
        /// false.
        /// </summary>
        private Boolean SaveChanges(Boolean closing = false)
        {
            try
            {
                if (this.Dirty)
                {
                    // Cleared before committing so a repeated Apply with no new edits does
                    // nothing; the catch block sets it back so a failed save can be retried.
                    this.Dirty = false;
                    if (this.CheckLicense())
                    {
                        // Running the commit on a pool thread keeps its awaits from capturing this
                        // thread's synchronization context while Wait blocks it; Wait rethrows a
                        // failure inside an AggregateException, which the catch below reports.
                        Task.Run(async () =>
                        {
                            await this.contacts.CommitChangesAsync(ContactSheetExtension.InstanceCount == 1 && closing);
                        }).Wait();
                    }
                }
            }
            catch (Exception x)
            {
                ErrorReporter.Report(x, false);
                this.Dirty = true;
                return false;
            }
            return true;
        }

        private void OnDataChanged(object sender, EventArgs args)
        {
            // Changes raised after the page has been destroyed are ignored.
            if (!this.Destroyed)
            {
                this.Dirty = true;
            }
        }

        private Boolean CheckLicense()
        {
            return this.guard.CheckValid();
        }
    }
    /// <summary>
    /// Same lifecycle as the contact page, bound to a GroupSelection through the control's Groups
    /// property.
    /// </summary>
    internal class GroupPropertyPage<T> : PropertyPage where T : UserControl, IDataPanel, new()
    {

        
        private T PageControl
        {
            get { return (T)this.Control; }
        }
        
        private GroupSelection groups;

        private bool isActive;

        protected bool IsActive
        {
            get { return isActive; }
            private set { isActive = value; }
        }

        
        private PageLicenseGuard guard;

        public GroupPropertyPage(string title, GroupSelection groups)
        {
            this.Title = title;
            this.groups = groups;

            this.Control = new T();
            this.guard = new PageLicenseGuard(this.PageControl);
            UiHelper.SetDefaultBackColor(this.PageControl);

            License.ShowExpirationNotice += new EventHandler(this.OnShowExpirationNotice);
            License.DisablePropertyPage += new EventHandler(this.OnDisablePropertyPage);
            this.guard.ApplyExpiration();
        }

        protected override void OnInitialize()
        {
            try
            {

                this.PageControl.Dock = DockStyle.Fill;
                this.PageControl.Groups = this.groups;
                this.groups.DataChanged += new System.EventHandler(this.OnDataChanged);
                this.PageControl.DataBind();            
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e, false);
            }
        }

        private void OnShowExpirationNotice(object sender, EventArgs args)
        {
            this.CheckLicense();
        }

        private void OnDisablePropertyPage(object sender, EventArgs args)
        {
            guard.ApplyValidity();
        }

        protected override void OnSetActive()
        {
            this.IsActive = true;
            if (String.IsNullOrEmpty(Settings.Default.TokenCacheExo) || String.IsNullOrEmpty(Settings.Default.TokenCacheGraph))
            {
                if (frmSettings.Execute() != DialogResult.OK)
                {
                    return;
                }
            }
            if (!this.CheckLicense())
            {
                return;
            }
            Update.Check();
            Expiration.Check(false);
        }

        protected override bool OnKillActive()
        {
            this.IsActive = false;
            return base.OnKillActive();
        }

        protected override bool OnApply()
        {
            return this.SaveChanges(false);
        }

        protected override Boolean OnOK()
        {
            return this.SaveChanges(true);
        }

        /// <summary>
        /// The closing flag given to the commit depends on GroupSheetExtension's instance count,
        /// not the contact one.
        /// </summary>
        private Boolean SaveChanges(Boolean closing = false)
        {
            try
            {
                if (this.Dirty)
                {
                    this.Dirty = false;
                    if (this.CheckLicense())
                    {
                        Task.Run(async () =>
                        {
                            await this.groups.CommitChangesAsync(GroupSheetExtension.InstanceCount == 1 && closing);
                        }).Wait();
                    }
                }
            }
            catch (Exception x)
            {
                ErrorReporter.Report(x, false);
                this.Dirty = true;
                return false;
            }
            return true;
        }

        private void OnDataChanged(object sender, EventArgs args)
        {
            if (!this.Destroyed)
            {
                this.Dirty = true;
            }
        }

        private Boolean CheckLicense()
        {
            return this.guard.CheckValid();
        }
    }
    /// <summary>
    /// Same lifecycle again for users, with an internal constructor; activation also calls
    /// SetMailAttributes on the UserCollection.
    /// </summary>
    internal class UserPropertyPage<T> : PropertyPage where T : UserControl, IUserPage, new()
    {
        
        private T PageControl
        {
            get { return (T)this.Control; }
        }
        
        private UserCollection users;

        private bool isActive;

        protected bool IsActive
        {
            get { return isActive; }
            private set { isActive = value; }
        }

        
        private PageLicenseGuard guard;

        internal UserPropertyPage(string title, UserCollection users)
        {
            this.Title = title;
            this.users = users;

            this.Control = new T();
            this.guard = new PageLicenseGuard(this.PageControl);
            UiHelper.SetDefaultBackColor(this.PageControl);

            License.ShowExpirationNotice += new EventHandler(this.OnShowExpirationNotice);
            License.DisablePropertyPage += new EventHandler(this.OnDisablePropertyPage);
            this.guard.ApplyExpiration();
        }

        protected override void OnInitialize()
        {
            try
            {

                this.PageControl.Dock = DockStyle.Fill;
                this.PageControl.Users = this.users;
                this.users.DataChanged += new System.EventHandler(this.OnDataChanged);
                this.PageControl.DataBind();            
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e, false);
            }
        }

        private void OnShowExpirationNotice(object sender, EventArgs args)
        {
            this.CheckLicense();
        }

        private void OnDisablePropertyPage(object sender, EventArgs args)
        {
            guard.ApplyValidity();
        }

        protected override void OnSetActive()
        {
            this.IsActive = true;
            if (String.IsNullOrEmpty(Settings.Default.TokenCacheExo) || String.IsNullOrEmpty(Settings.Default.TokenCacheGraph))
            {
                if (frmSettings.Execute() != DialogResult.OK)
                {
                    return;
                }
            }
            if (!this.CheckLicense())
            {
                return;
            }
            // Runs only after the token caches are set and the license check passes, and before
            // the update and expiration checks.
            this.users.SetMailAttributes();
            Update.Check();
            Expiration.Check(false);
        }

        protected override bool OnKillActive()
        {
            this.IsActive = false;
            return base.OnKillActive();
        }

        protected override bool OnApply()
        {
            return this.SaveChanges(false);
        }

        protected override Boolean OnOK()
        {
            return this.SaveChanges(true);
        }

        private Boolean SaveChanges(Boolean closing = false)
        {
            try
            {
                if (this.Dirty)
                {
                    this.Dirty = false;
                    if (this.CheckLicense())
                    {
                        Task.Run(async () =>
                        {
                            // Uses CommitChanges rather than CommitChangesAsync and is gated by
                            // UserSheetExtension's count; the user sheet adds two pages on one
                            // collection, so both pages set Dirty from the same DataChanged event.
                            await this.users.CommitChanges(UserSheetExtension.InstanceCount == 1 && closing);
                        }).Wait();
                    }
                }
            }
            catch (Exception x)
            {
                ErrorReporter.Report(x, false);
                this.Dirty = true;
                return false;
            }
            return true;
        }

        private void OnDataChanged(object sender, EventArgs args)
        {
            if (!this.Destroyed)
            {
                this.Dirty = true;
            }
        }

        private Boolean CheckLicense()
        {
            return this.guard.CheckValid();
        }
    }
}
