/*
 * Keeps one shared instance for each derived type T, holding an access token with its expiry, a
 * PowerShell runspace and a semaphore, and the static members all work on that one instance.
 * Connect asks the derived class for a runspace, opens it, optionally runs that class's connect
 * command, and turns known failure messages into warning dialogs. A token counts as valid only
 * while it has at least five minutes left before ExpiresOn. Release marks the abort flag and
 * disposes the instance, which waits for any disconnect task, disposes the runspace and clears the
 * token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Management.Automation.Runspaces;
using System.Management.Automation;
using 틳;
using Pririza.DorneTra.Properties;
using System.Globalization;

namespace Data
{
    //--------------------------------------------------------------------------------------------------
    //
    //  Data.Data
    //
    //--------------------------------------------------------------------------------------------------      
    public abstract partial class Data<T> : IDisposable
        where T : Data<T>, new()
    {
        /// <summary>
        /// Static fields belong to each closed generic type, so every T gets its own instance,
        /// built through T's parameterless constructor that the new() constraint requires.
        /// </summary>
        private static T _instance = new T();

        /// <summary>
        /// Stored without the prefix; the AccessToken getter adds Resources.AccessTokenPrefix when
        /// it is read.
        /// </summary>
        private string _accessToken;
        /// <summary>
        /// IsAuthenticated compares this against the current UTC time; the constructor starts it in
        /// the year 2000, so a new instance reads as unauthenticated.
        /// </summary>
        private DateTime _expiresOn;
        private SemaphoreSlim _sem;

        private Runspace _noas;

        private Task _disconnectTask;

        private bool _abort;

        protected abstract Runspace CreateRunspace();

        /// <summary>
        /// Returns true only when a runspace is created and opened and the token still has five
        /// minutes left; any exception is reported and yields false.
        /// </summary>
        private async Task<bool> Connect()
        {
            try
            {
                _noas = CreateRunspace();

                // If no runspace can be created, then reset the token and abort.

                if (_noas == null)
                {
                    // Clearing the shared token makes IsAuthenticated false for every caller of
                    // this T.
                    AccessToken = null;
                    return false;
                }

                //  Try to open the runspace.

                _noas.Open();

                // If a connect command was provided then try to connect.

                Command connect = GetConnectCommand();

                // The connect command runs only while the token is valid, and Connect blocks on
                // its result; a null result fails the connection.
                if ((connect != null) && IsAuthenticated && RunOnThreadPool(connect, false).Result == null)
                {
                    return false;
                }

                // Without a connect command, success depends on token validity alone.
                return IsAuthenticated;
            }
            catch (Exception exception)
            {
                //
                //  Handle all exceptions and log error
                //

                ErrorReporter.Report(
                    "Generic class of type '" +
                    this.GetType().ToString() +
                    "' could not be instantiated. Exception message: " +
                    exception.Message +
                    " (0x" + exception.HResult.ToString() +
                    "). InnerException message: " +
                    exception.InnerException?.Message +
                    " (0x" + exception.InnerException?.HResult.ToString(),
                    true);

                // Branch order matters: a message with both phrases shows ErrorTokenNotResolved,
                // while one with only the second phrase falls through to ErrorTokenInvalid.
                if ((exception.Message.IndexOf("Azure AD credential has expired") >= 0) && (exception.Message.IndexOf("Please ensure that the token is valid") >= 0))
                {
                    MessageBox.Show(
                        Resources.ErrorTokenNotResolved,
                        Resources.ErrorTokenNotResolvedTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (exception.Message.IndexOf("Please ensure that the token is valid") >= 0)
                {
                    MessageBox.Show(
                        Resources.ErrorTokenInvalid,
                        Resources.ErrorTokenNotResolvedTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (exception.InnerException?.Message?.IndexOf("could not be found in the directory service") >= 0)
                {
                    MessageBox.Show(
                        Resources.ErrorTokenValidationFailed,
                        Resources.ErrorTokenValidationFailedTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (exception.Message.IndexOf("The access token has expired") >= 0)
                {
                    MessageBox.Show(
                        Resources.ErrorTokenExpired,
                        Resources.ErrorTokenExpiredTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (exception.Message.IndexOf(Resources.ErrorTokenRevoked) >= 0)
                {
                    // A revoked token is cleared with no dialog.
                    AccessToken = null;
                }
                else
                {
                    MessageBox.Show(
                        Resources.ErrorConnectToTenant + " (" + this.GetType().ToString() + ").\r\n" + Resources.Reason + " " + exception.Message + " (0x" + exception.HResult.ToString() + ").",
                        Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
        }

        /// <summary>
        /// Example: with 4 minutes left the result is false; with 5 or more it is true.
        /// </summary>
        public static bool IsAuthenticated
        {
            get
            {
                return string.IsNullOrEmpty(_instance._accessToken) ?
                    false :
                    _instance._expiresOn.Subtract(DateTime.Now.ToUniversalTime()).TotalMinutes >= 5;
            }
        }

        /// <summary>
        /// Returns null instead of a bare prefix when no token is held, so callers can test for
        /// null.
        /// </summary>
        internal static string AccessToken
        {
            get
            {
                return string.IsNullOrEmpty(_instance._accessToken) ?
                    null :
                    Resources.AccessTokenPrefix + _instance._accessToken;
            }
            // Stores the value as given while the getter prepends the prefix, so assign the bare
            // token.
            set
            {
                _instance._accessToken = value;
            }
        }

        internal static DateTime ExpiresOn
        {
            get
            {
                return _instance._expiresOn;
            }
            set
            {
                _instance._expiresOn = value;
            }
        }

        /// <summary>
        /// Derived classes override this to supply a command run right after the runspace opens;
        /// the null default skips that step.
        /// </summary>
        protected virtual Command GetConnectCommand()
        {
            return null;
        }

        /// <summary>
        /// Static entry point that runs the command on the shared instance of T.
        /// </summary>
        protected static async Task<System.Collections.ObjectModel.Collection<PSObject>> Run(Command command, bool ignoreError = false)
        {
            return await _instance.Execute(command, ignoreError);
        }

        /// <summary>
        /// Waits on Execute's result inside Task.Run, so the blocking wait occupies a thread-pool
        /// thread, not the caller's.
        /// </summary>
        private async Task<System.Collections.ObjectModel.Collection<PSObject>> RunOnThreadPool(Command command, bool ignoreError = false)
        {
            return await Task.Run(() => { return Execute(command, ignoreError).Result; });
        }

        /// <summary>
        /// Builds an object carrying only an Id note property.
        /// </summary>
        private PSObject toPSObject(string id)
        {
            PSObject result = new PSObject();
            result.Members.Add(new PSNoteProperty("Id", id));
            return result;
        }

        public static void TokenChanged()
        {
        }

        public static void Release(bool abort = true)
        {
            if (_instance != null)
            {
                _instance._abort = abort;
                _instance.Dispose();
            }
        }

        public void Dispose()
        {
            // Waits for any pending disconnect task before the runspace is disposed.
            _instance._disconnectTask?.Wait();

            if (_noas != null)
            {
                lock (_noas)
                {
                    // Disposal errors are logged, not rethrown, so the token below is still
                    // cleared.
                    try
                    {
                        _noas.Dispose();
                    }
                    catch (Exception e)
                    {
                        ErrorReporter.LogMessage("A disconnect-command invoked an exception: " + e.Message);
                    }
                }
            }

            AccessToken = null;
        }

        /// <summary>
        /// The finalizer releases only the semaphore; the runspace is handled by Dispose.
        /// </summary>
        ~Data()
        {
            _sem?.Dispose();
        }

        protected Data()
        {
            //
            //  Initialize tokens; ddefault haas a token that is immediately invalid.
            //

            _expiresOn = DateTime.ParseExact("20000101", "yyyyMMdd", CultureInfo.InvariantCulture).ToUniversalTime();

            _sem = new SemaphoreSlim(1);
        }
    }
}
