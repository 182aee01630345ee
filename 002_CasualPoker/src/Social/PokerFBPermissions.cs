/*
 * Asks only for the public profile and email permissions at Facebook login.
 */
using NorleTia.Social.FacebookNS;

namespace CasualPoker.Social
{
	public class PokerFBPermissions : FBCommandPermissions
	{
		public override string[] GetLoginPermissions ()
		{
			return new string[] { "public_profile", "email" };
		}
	}
}
