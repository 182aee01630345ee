/*
 * Shows a social user's avatar and full name. Setting userData to null clears the reference but
 * leaves the previous avatar and name on screen.
 */
using NorleTia.Social;
using CasualPoker.Social;
using UnityEngine;

namespace CasualPoker.View.Social
{
	public class SNUserDataView : MonoBehaviour
	{
		[SerializeField] protected AvatarImage
			_avatar;
		[SerializeField] protected UILabel
			_fullName;

		private SNUserData _userData;
		public SNUserData userData
		{
			get{ return _userData; }
			set
			{
				_userData = value;
				if(value != null)
				{
					_avatar.url = value.photoURL;
					_fullName.text = string.Format("{0} {1}", value.firstName, value.lastName);
				}
			}
		}
	}
}
