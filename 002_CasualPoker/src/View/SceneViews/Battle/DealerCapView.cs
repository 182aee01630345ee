/*
 * Shows the dealer cap and drives its animator through one integer parameter: the first SetDealer
 * after Reset places the cap directly on the user or opponent side, and later changes of side play
 * a move animation toward the new side.
 */
using UnityEngine;


namespace CasualPoker.View.SceneViews.Battle
{
	public class DealerCapView : MonoBehaviour
	{
		[SerializeField]
		protected UISprite _icon;

		[SerializeField]
		protected Animator _animator;



		private const int OPP_POS = 0;

		private const int MOVE_TO_OPP = 1;

		private const int MOVE_TO_USER = 2;


		private const int USER_POS = 10;


		/// <summary>
		/// Null means no dealer has been set since Reset; a repeat call with the same side returns
		/// early.
		/// </summary>
		private bool? _isUser;


		public void Reset()
		{
			this._isUser = null;

			this._icon.enabled = false;
		}


		public void SetDealer(bool isUser)
		{
			if (_isUser != null && this._isUser == isUser)
			{
				return;
			}

			if (this._isUser == null)
			{
				this._isUser = isUser;

				_animator.SetInteger("10=player", _isUser.Value ? USER_POS : OPP_POS);
			}
			else
			{
				if (_isUser.Value != isUser)
				{
					_isUser = isUser;

					_animator.SetInteger("10=player", _isUser.Value ? MOVE_TO_USER : MOVE_TO_OPP);
				}
			}

			this._icon.enabled = true;
		}
	}
}
