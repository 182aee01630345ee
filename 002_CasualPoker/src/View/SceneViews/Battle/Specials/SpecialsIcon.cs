/*
 * One pooled icon for a single special. Show activates the object, sets the sprite, hint and
 * colour trigger, and fires the Show trigger. Hide fires the Hide trigger and disables the hint.
 * Anim_OnHideComplete deactivates the object and raises OnHideComplete. HideInstant deactivates it
 * without raising the event.
 */
using System;
using CasualPoker.Model.Battle.Specials;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Specials
{
	public class SpecialsIcon : MonoBehaviour
	{
		public event Action<SpecialsIcon> OnHideComplete;

		private const string SHOW = "Show";
		private const string HIDE = "Hide";
		private const string COLOR_USER = "ColorUser";
		private const string COLOR_OPPONENT = "ColorOpponent";

		[SerializeField]
		protected UISprite _icon;
		[SerializeField]
		protected Animator _animator;
		[SerializeField]
		protected GameObject _go;
		[SerializeField]
		protected SpecialsIconHint _hint;

		public PlayerSpecial special { get; private set; }

		public void Init()
		{
			_hint.Init();
		}

		public void Show(PlayerSpecial ps)
		{
			_go.SetActive(true);

			// Rebinds if the Animator is not yet initialized after activation, so the triggers set
			// below take effect.
			if (!_animator.isInitialized)
			{
				_animator.Rebind();
			}

			UpdateView(ps);
			// The opposite trigger is reset so a pending Hide cannot fire after Show; the colour
			// triggers are paired the same way.
			_animator.ResetTrigger(HIDE);
			_animator.SetTrigger(SHOW);
		}

		public void Hide()
		{
			_animator.ResetTrigger(SHOW);
			_animator.SetTrigger(HIDE);

			_hint.HideInstantAndDisable();
		}

		public void HideInstant()
		{
			_go.SetActive(false);
			_hint.HideInstantAndDisable();
		}

		/// <summary>
		/// This is the only place that raises OnHideComplete; neither Hide nor HideInstant does.
		/// </summary>
		private void Anim_OnHideComplete()
		{
			_go.SetActive(false);
			OnHideComplete.Fire(this);
		}

		private void UpdateView(PlayerSpecial ps)
		{
			_hint.SetDataAndEnable(ps.special);
			NGUIUtils.SetSprite(_icon, GetSpriteName(ps));
			special = ps;

			if (ps.isUserApplied)
			{
				_animator.ResetTrigger(COLOR_OPPONENT);
				_animator.SetTrigger(COLOR_USER);
			}
			else
			{
				_animator.ResetTrigger(COLOR_USER);
				_animator.SetTrigger(COLOR_OPPONENT);
			}
		}

		private static string GetSpriteName(PlayerSpecial ps)
		{
			if (ps.special == EPlayerSpecial.CardsSuitRemoved)
			{
				var suitRemovedSpecial = ps as SuitRemovedSpecial;
				// The suit is appended to the special's name; a suit value X gives
				// "mutator_CardsSuitRemovedX".
				return string.Format("mutator_{0}{1}", suitRemovedSpecial.special, suitRemovedSpecial.suit);
			}

			return "mutator_" + ps.special;
		}
	}
}
