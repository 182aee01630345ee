/*
 * Builds social-network commands that do no network work. Each method wraps a fixed result in a
 * MockCommand labelled with the method's name. Where a callback is given, MockCommand receives an
 * action that passes that callback an empty list, true, an empty login string or a fixed user
 * record. The delete-request, permissions and reminder commands take no callback and get a null
 * action instead.
 */
using System;
using System.Collections.Generic;
using NorleTia.Social;

namespace CasualPoker.Social
{
	public class MockFactory : ISNBaseFactory
	{
		public SNBaseCommand GetInstalledFriends(Action<IList<string>> onComplete)
		{
			return new MockCommand("GetInstalledFriends", () => onComplete(new string[0]));
		}

		/// <summary>
		/// The limit argument is ignored; the callback is given an empty array just as in the
		/// overload without a limit.
		/// </summary>
		public SNBaseCommand GetFriendsToInvite(Action<IList<SNInviteFriend>> onComplete, Int32 limit = 0)
		{
			return new MockCommand("GetFriendsToInvite", () => onComplete(new SNInviteFriend[0]));
		}

		public SNFriendsToInvitePagedCommand GetFriendsToInvitePaged (Action<IList<SNInviteFriend>> onComplete)
		{
			throw new NotImplementedException ();
		}

		public SNBaseCommand GetFriendsToInvite(Action<IList<SNInviteFriend>> onComplete)
		{
			return new MockCommand("GetFriendsToInvite", () => onComplete(new SNInviteFriend[0]));
		}

		public SNBaseCommand GetFriendsData(Action<IList<SNFriendData>> onComplete)
		{
			return new MockCommand("GetFriendsData", () => onComplete(new SNFriendData[0]));
		}

		public SNBaseCommand GetEmpty(Action onComplete)
		{
			return new MockCommand("GetEmpty", onComplete);
		}

		public SNBaseCommand GetInit(Action<Boolean> onComplete, String[] neededPermissions)
		{
			return new MockCommand("GetInit", () => onComplete(true));
		}

		public SNBaseCommand GetLogin(Action<String> onComplete, String[] neededPermissions)
		{
			// If this string reaches SNManager.OnLogin, it is treated as an anonymous login, so
			// the manager goes to Initialized instead of loading user data.
			return new MockCommand("GetLogin", () => onComplete(String.Empty));
		}

		public SNBaseCommand GetLogout(Action onComplete)
		{
			return new MockCommand("GetLogout", onComplete);
		}

		public SNBaseCommand GetDeleteRequest()
		{
			return new MockCommand("GetDeleteRequest", null);
		}

		public SNBaseCommand GetInvite(SNInviteParams inviteParams, Action<IList<string>> onInvited)
		{
			return new MockCommand("GetInvite", () => onInvited.Fire(new string[0]));
		}

		public SNBaseCommand GetPermissions(String[] perms)
		{
			return new MockCommand("GetPermissions", null);
		}

		public SNBaseCommand GetUserInfo(Action<SNUserData> onComplete)
		{
			// SNManager.OnUserData treats any non-null record as a successful sign-in and sends
			// this id to the server.
			return new MockCommand("GetUserInfo", () => onComplete(new SNUserData { id = "mock", firstName = "MockName", lastName = "MockName", locale = "en" }));
		}

		public SNBaseCommand GetMakePost(SNPostData postData, Action<Boolean> onComplete)
		{
			return new MockCommand("GetMakePost", () => onComplete(true));
		}

		public SNBaseCommand GetSendReminder(RemainderData data)
		{
			return new MockCommand("GetSendReminder", null);
		}
	}
}
