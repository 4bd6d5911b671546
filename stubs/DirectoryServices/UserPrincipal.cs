// Stand-in for System.DirectoryServices.AccountManagement (absent from Mono): UserPrincipal.Current, the
// signed-in user's account in the directory file of DirectoryStore, found by its sAMAccountName.
namespace System.DirectoryServices.AccountManagement
{
	public class UserPrincipal
	{
		UserPrincipal(string distinguishedName)
		{
			DistinguishedName = distinguishedName;
		}

		public string DistinguishedName { get; }

		public static UserPrincipal Current
		{
			get
			{
				string account = DirectoryStore.CurrentAccount;
				string distinguishedName = DirectoryStore.FindAccount(account) ?? throw new NoMatchingPrincipalException("No principal matching the account " + account + " was found.");
				return new UserPrincipal(distinguishedName);
			}
		}
	}

	public class NoMatchingPrincipalException : Exception
	{
		public NoMatchingPrincipalException(string message) : base(message) { }
	}
}
