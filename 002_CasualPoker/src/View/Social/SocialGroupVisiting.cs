/*
 * Handles a click on a social group button. It looks up the group page for the network and, when
 * MainViewController exists, sends a JoinSocialGroup command. It then opens the page and shows a
 * visited message until the player has confirmed it once. That confirmation is stored through
 * SocialCookies.
 */
using CasualPoker.Social;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Modal;
using NorleTia.Utils;
using CasualPoker.Dto.Request.Social;
using UnityEngine;

namespace CasualPoker.View.Social
{
	public static class SocialGroupVisiting
	{
	    private const string URL_VK_GROUP = "https://vk.com/example_group";
	    private const string URL_FB_GROUP = "https://www.facebook.com/example_page";

	    /// <summary>
	    /// Indexed by the integer value of SNNames, so the entries must follow that enum's order.
	    /// The empty first entry makes value 0 log an error, and a value past the end throws
	    /// IndexOutOfRangeException.
	    /// </summary>
	    private static readonly string[] URL_GROUPS = new[]
	    {
	        string.Empty,
	        URL_FB_GROUP,
	        URL_VK_GROUP
	    };

		public static void HandleGroupButtonClick(SNNames socialNetName)
		{
			var url = URL_GROUPS[(int)socialNetName];
			if (!string.IsNullOrEmpty(url))
			{
				var mainViewController = MainViewController.instance;
				if (mainViewController != null)
				{
					// The command carries the enum member's name as text, not its number.
					mainViewController.mainLogicController.commandDispatcher.SendCommand(new JoinSocialGroup(socialNetName.ToString()));
				}
				URLUtil.OpenURL(url);
				TryShowSocialVisitedMessage();
			}
			else
				Debug.LogError("Undefined SNName");
		}

        private static void TryShowSocialVisitedMessage()
	    {
			// Checked each click, so the message repeats until FanPageVisitedHandler has stored
			// the joined flag.
			if(SocialCookies.WasGroupJoin() == false)
	        	PokerWinUtils.OpenInfoModalWindow(new ModalData(Locale.GetText("ET_FANPAGE_VISITED"), string.Empty, new ModalData.ButtonData[] { new ModalData.ButtonData(FanPageVisitedHandler, Locale.GetText("ET_OK"), ModalData.ButtonData.EButType.Confirm) }));
	    }

        private static void FanPageVisitedHandler()
	    {
	        SocialCookies.SetGroupJoined();
	    }
	}
}
