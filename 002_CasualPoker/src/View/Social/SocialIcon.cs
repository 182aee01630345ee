/*
 * On Start, sets the sprite to the icon of the user's social network by formatting the network
 * value into _format, or into "icon_{0}" when _format is empty. It does nothing if the logic or
 * user controller is missing, and it does not follow later changes.
 */
using UnityEngine;

namespace CasualPoker.View.Social
{
	public class SocialIcon : MonoBehaviour
	{
		private const string NAME_FORMAT = "icon_{0}";

		[SerializeField] protected UISprite _iconSprite;
		[SerializeField, Tooltip("Leave empty for default format 'icon_{0}'")] protected string _format;

		private void Start()
		{
			MainViewController controller = MainViewController.instance;
			if(controller.mainLogicController == null || controller.mainLogicController.userController == null)
				return;

			_iconSprite.spriteName = string.Format(!string.IsNullOrEmpty(_format)?_format:NAME_FORMAT, controller.mainLogicController.userController.socialNet);
		}
	}
}
