/*
 * Decides from saved settings when to show the expiry and update reminder dialogs, and stores the
 * user's choice as the next reminder date before saving the settings. Dates are kept as yyyyMMdd
 * strings and versions as version strings; Utility parses both, falling back to fixed values
 * instead of throwing, which governs how bad or empty settings behave. Expiration.Check fires when
 * the Expires date is under 30 days away and its reminder date has come, or when forced.
 * Update.Check fires when the latest version is newer than both the installed and the skipped
 * version and its reminder date has come.
 */
using Pririza.DorneTra.Office365;
using Pririza.DorneTra.Properties;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Pririza.DorneTra
{
    //--------------------------------------------------------------------------------------------------
    //
    //  Expiration
    //
    //-------------------------------------------------------------------------------------------------- 
    class Expiration
    {
        /// <summary>
        /// The non-short-circuit | still evaluates both dates when force is true. An unparsable
        /// Expires becomes MaxValue, so there is no reminder, and an unparsable reminder date
        /// becomes MinValue, so it counts as due.
        /// </summary>
        internal static void Check(bool force = false)
        {
            if (((Utility.ParseDate(Settings.Default.Expires, true) < System.DateTime.Now.AddDays(30)) &&
                (DateTime.Now >= Utility.ParseDate(Settings.Default.ExpirationNotification))) |
                force)
            {
                UI.Office365ExpirationForm frmExpirationNotification = new UI.Office365ExpirationForm(false);

                if (frmExpirationNotification.ShowDialog() == DialogResult.OK)
                {
                    switch (frmExpirationNotification.SelectedSetting)
                    {
                        case ExpirationSetting.Tomorrow:
                            // The stored date parses to midnight, so the reminder returns at the
                            // start of that day.
                            Settings.Default.ExpirationNotification = System.DateTime.Now.AddDays(1).ToString("yyyyMMdd");
                            break;

                        case ExpirationSetting.OneWeek:
                            Settings.Default.ExpirationNotification = System.DateTime.Now.AddDays(7).ToString("yyyyMMdd");
                            break;

                        case ExpirationSetting.Disabled:
                            // A far-future reminder date keeps the time check from passing again.
                            Settings.Default.ExpirationNotification = Utility.ParseDate("29991231", true).ToString("yyyyMMdd");
                            break;
                    }
                }
                else
                {
                    // Closing the dialog any other way postpones the reminder by one day.
                    Settings.Default.ExpirationNotification = System.DateTime.Now.AddDays(1).ToString("yyyyMMdd");
                }

                // Settings are saved only when a dialog was shown.
                Settings.Default.Save();
            }
        }
    }

    //--------------------------------------------------------------------------------------------------
    //
    //  Utility
    //
    //-------------------------------------------------------------------------------------------------- 
    class Utility
    {
        /// <summary>
        /// myPossibleMax picks the fallback for unparsable input: MaxValue when true, MinValue when
        /// false.
        /// </summary>
        internal static DateTime ParseDate(string myString, bool myPossibleMax = false)
        {
            try
            {
                return DateTime.ParseExact(myString, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return myPossibleMax ? DateTime.MaxValue : DateTime.MinValue;
            }
        }

        internal static Version ParseVersion(string myString)
        {
            try
            {
                return Version.Parse(myString);
            }
            catch (Exception)
            {
                return Version.Parse("1.0.0.0");
            }
        }
    }

    //--------------------------------------------------------------------------------------------------
    //
    //  Update
    //
    //-------------------------------------------------------------------------------------------------- 
    class Update
    {
        internal static void Check()
        {
            // An unparsable UpdateNotification becomes MinValue, so today is always on or after it
            // and that condition holds.
            if ((Utility.ParseVersion(Settings.Default.VersionLatest) > Utility.ParseVersion(Settings.Default.Version)) &&
                (Utility.ParseVersion(Settings.Default.VersionLatest) > Utility.ParseVersion(Settings.Default.VersionSkip)) &&
                ((DateTime.Now.Date).CompareTo(Utility.ParseDate(Settings.Default.UpdateNotification, false)) >= 0))
            {
                Forms.FormUpdateSettingsPopup frmUpdateNotification = new Forms.FormUpdateSettingsPopup(false);

                if (frmUpdateNotification.ShowDialog() == DialogResult.OK)
                {
                    switch (frmUpdateNotification.SelectedUpdateSetting)
                    {
                        case UpdateSetting.Tomorrow:
                            Settings.Default.UpdateNotification = DateTime.Now.Date.AddDays(1).ToString("yyyyMMdd");
                            break;

                        case UpdateSetting.OneWeek:
                            Settings.Default.UpdateNotification = DateTime.Now.Date.AddDays(7).ToString("yyyyMMdd");
                            break;

                        case UpdateSetting.OneMonth:
                            Settings.Default.UpdateNotification = DateTime.Now.Date.AddDays(30).ToString("yyyyMMdd");
                            break;

                        case UpdateSetting.DisabledThisUpdate:
                            // Skipping equals the latest version, so only a still newer
                            // VersionLatest passes the second check again.
                            Settings.Default.UpdateNotification = "20991231";
                            Settings.Default.VersionSkip = Settings.Default.VersionLatest;
                            break;

                        case UpdateSetting.DisabledAnyUpdate:
                            Settings.Default.UpdateNotification = "20991231";
                            Settings.Default.VersionSkip = "2.0.0.0";
                            break;
                    }
                }
                else
                {
                    Settings.Default.UpdateNotification = DateTime.Now.Date.AddDays(1).ToString("yyyyMMdd");
                }
                // The form is disposed only after its selection has been read.
                frmUpdateNotification.Dispose();

                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Next(0, 14) adds 0 to 13 days, and seeding with the tenant's hash gives the same offset
        /// for the same hash value.
        /// </summary>
        internal static DateTime ParseDate(string myString)
        {
            Random myRandom = new Random(Settings.Default.Tenant.GetHashCode());

            return Utility.ParseDate(myString, false).AddDays(myRandom.Next(0, 14));
        }
    }
}
