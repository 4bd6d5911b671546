/*
 * Finds directory users through GraphUtil.GetUsers, using filter strings assembled from
 * Nominator.Instance pieces: a wildcard search, a lookup by name, and a lookup by id. Each
 * returned PSObject is wrapped in a User. Each query method catches any exception, passes it to
 * ErrorReporter.Report, and still returns the users collected so far, sorted by DisplayName.
 * CreateUsers builds User objects straight from names without running any query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using 틳;

namespace DorneTra.MicrosoftGraph
{
    class Users
    {
        internal static async Task<User[]> GetUsers(string searchTerm, bool licensedOnly)
        {
            var users = new List<User>();
            // An empty or null term becomes the bare wildcard. Otherwise closing quotes are
            // escaped and the term is wrapped in wildcards, so "ann" becomes Wildcard + "ann" +
            // Wildcard.
            if(string.IsNullOrEmpty(searchTerm))
                searchTerm = Nominator.Instance.Wildcard;
            else
                searchTerm = Nominator.Instance.Wildcard + searchTerm.Replace(Nominator.Instance.QuoteClose, Nominator.Instance.EscapedQuoteClose) 
                                                                     + Nominator.Instance.Wildcard;

            try
            {
                // The same prepared term goes into two clauses, placed between the start, middle
                // and closing pieces.
                var filter = Nominator.Instance.UserSearchFilterStart + searchTerm
                             + Nominator.Instance.UserSearchFilterMiddle + searchTerm
                             + Nominator.Instance.QuoteClose;
                // With licensedOnly the query asks for only three properties. Otherwise it asks
                // for seven, adding account, credential and on-premises sync state.
                string[] selectedProperties = licensedOnly ? new[]
                    {Nominator.Instance.UserPrincipalName, Nominator.Instance.DisplayName, Nominator.Instance.Id} 
                    : new[]  { Nominator.Instance.UserPrincipalName, Nominator.Instance.DisplayName, Nominator.Instance.AccountEnabled,
                        Nominator.Instance.Id, Nominator.Instance.BlockCredential, Nominator.Instance.OnPremisesLastSyncDateTime,
                        Nominator.Instance.OnPremisesSyncEnabled};
                // A null result is treated as an empty collection, so the loop below simply adds
                // nothing.
                var results = await GraphUtil.GetUsers(filter, selectedProperties, Nominator.Instance.UserSearchOptions)
                              ?? new Collection<PSObject>();

                foreach (var pso in results)
                    users.Add(new User(pso));
            }

            catch (Exception ex)
            {
                // The exception is not rethrown; the method goes on to return whatever users were
                // added before the failure.
                ErrorReporter.Report(ex, true);
            }
            return users.OrderBy(u => u.DisplayName).ToArray();
        }

        internal static async Task<User[]> GetUsersByName(string[] names)
        {
            var users = new List<User>();
            // A null or empty input returns an empty array without running a query.
            if (names == null || names.Length == 0)
                return new User[0];

            // Quotes are escaped before the names are split. A name containing UpnIndicator counts
            // as a principal name, and every other name counts as a display name.
            names = names.Select(n => n.Replace(Nominator.Instance.QuoteClose, Nominator.Instance.EscapedQuoteClose)).ToArray();
            string[] principalNames = names.Where(n => n.Contains(Nominator.Instance.UpnIndicator)).ToArray();
            string[] displayNames = names.Where(n => !n.Contains(Nominator.Instance.UpnIndicator)).ToArray();

            string filter = Nominator.Instance.UserLookupFilterStart;
            if (principalNames.Length != 0)
                filter = filter + Nominator.Instance.UpnInFilterStart
                                + string.Join(Nominator.Instance.UpnInFilterSeparator, principalNames)
                                + Nominator.Instance.QuoteClose;
            // FilterOr is added only when both groups are present. Because names is non-empty, at
            // least one of the two clauses always ends up in the filter.
            if (principalNames.Length != 0 && displayNames.Length != 0)
                filter += Nominator.Instance.FilterOr;
            if (displayNames.Length != 0)
                filter = filter + Nominator.Instance.DisplayNameInFilterStart
                                + string.Join(Nominator.Instance.DisplayNameInFilterSeparator, displayNames)
                                + Nominator.Instance.QuoteClose;

            try
            {
                string[] selectedProperties = new[] { Nominator.Instance.UserPrincipalName, Nominator.Instance.DisplayName, Nominator.Instance.Id };

                var results = await GraphUtil.GetUsers(filter, selectedProperties, Nominator.Instance.UserLookupOptions)
                              ?? new Collection<PSObject>();

                foreach (var pso in results)
                    users.Add(new User(pso));
            }

            catch (Exception ex)
            {
                ErrorReporter.Report(ex, true);
            }

            return users.OrderBy(u => u.DisplayName).ToArray();
        }

        internal static async Task<User[]> GetUsersById(string[] ids)
        {
            var users = new List<User>();
            if (ids == null || ids.Length == 0)
                return new User[0];

            // The ids are joined as given, without the quote escaping used for names.
            string filter = Nominator.Instance.IdInFilterStart
                            + string.Join(Nominator.Instance.IdInFilterSeparator, ids)
                            + Nominator.Instance.QuoteClose;

            try
            {
                string[] selectedProperties = new[] { Nominator.Instance.UserPrincipalName, Nominator.Instance.DisplayName, Nominator.Instance.Id };

                var results = await GraphUtil.GetUsers(filter, selectedProperties, Nominator.Instance.UserLookupOptions)
                              ?? new Collection<PSObject>();

                foreach (var pso in results)
                    users.Add(new User(pso));
            }

            catch (Exception ex)
            {
                ErrorReporter.Report(ex, true);
            }

            return users.OrderBy(u => u.DisplayName).ToArray();
        }

        /// <summary>
        /// Runs no query; each name goes straight into the User(string) constructor. A null array
        /// throws in the foreach.
        /// </summary>
        internal static User[] CreateUsers(string[] names)
        {
            var users = new List<User>();
            foreach (string name in names)
            {
                users.Add(new User(name));
            }

            return users.OrderBy(u => u.DisplayName).ToArray();
        }
    }
}
