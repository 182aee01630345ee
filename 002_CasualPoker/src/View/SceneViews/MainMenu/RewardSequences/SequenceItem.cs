/*
 * Displays one reward in a reward sequence and handles taps on it. SetData shows the item's first
 * resource with a tint and plays an animator trigger chosen from the previous and the new view
 * state. Pressing shows an experience hint for items that are neither ready nor capsules. Tapping
 * a ready item raises ReceiveRewardEvent, while tapping any other item opens the capsule window if
 * the reward is a capsule. Init supplies the game data and the shared hint before any data
 * arrives.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.RewardSequences;
using CasualPoker.Model.Res;
using CasualPoker.View.Capsules.Wnd;
using JetBrains.Annotations;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceItem : MonoBehaviour
	{
		#region event

		public event Action<SequenceItem> ReceiveRewardEvent;

		#endregion




		#region fields

		/// <summary>
		/// Animator trigger names; each must match a trigger parameter of the item's animator
		/// controller.
		/// </summary>
		const string NOT_READY = "NotReady";
		const string READY_INSTANT = "Ready";
		const string READY_WITH_ANIM = "Steady";
		const string RECEIVED_WITH_ANIM = "Geating";
		const string RECEIVED_INSTANT = "Recived";

		#endregion




		#region inspector fields

		[SerializeField]
		protected SequenceItemIcon _iconPrefab;

		[SerializeField]
		protected Transform _iconParent;

		[SerializeField]
		protected Animator _animator;

		[SerializeField]
		protected SequenceItemColors _tintColors;

		[SerializeField]
		protected UIWidget _tintWidget;

		#endregion




		#region public fields

		public SequenceData data { get; private set; }

		#endregion




		#region public

		public void Init( IGameDataController gameData, SequenceItemHint hint ) {
			_gameData = gameData;
			_hint = hint;
		}

		/// <summary>
		/// An item with no resources is hidden and skipped. More than one resource logs an error,
		/// but only the first is shown. Any hint left open on this item is hidden before the view
		/// changes.
		/// </summary>
		public void SetData( SequenceData d, RSItem.EState oldState ) {
			data = d;

			if( _icon == null ) {
				_icon = _iconParent.AddChildSimple( _iconPrefab, true, false );
			}

			if( d.realData.resources.Length != 1 ) {
				if( d.realData.resources.Length == 0 ) {
					gameObject.SetActive( false );
					Debug.LogError( "[SequenceItem] no resources: " + d.realData.id );
					return;
				}

				Debug.LogError( "[SequenceItem] can show only one resource: " + d.realData.id );
			}

			if( _hint != null ) {
				_hint.Hide( transform );
			}

			gameObject.SetActive( true );
			_tintWidget.color = _tintColors.GetTintColor( d.realData.resources[0] );
			_icon.ShowRes( d.realData.resources[0], _gameData );
			var animatorTrigger = GetAnimatorTrigger( oldState, d.viewState );
			_animator.SetTrigger( animatorTrigger );
		}

		#endregion




		#region private

		/// <summary>
		/// Receives NGUI press messages. Releasing hides the hint only if it belongs to this item.
		/// </summary>
		[UsedImplicitly]
		void OnPress( bool isDown ) {
			if( data == null ) {
				return;
			}

			if( isDown ) {
				ShowHint();
			} else if( _hint != null ) {
				_hint.Hide( transform );
			}
		}

		[UsedImplicitly]
		void OnClick() {
			// The check uses the view state, not the real one, so the tap follows what the player
			// sees.
			if( data != null && data.viewState == RSItem.EState.ready ) {
				CPAudioController.PlayEvent( EEventTag.TapRewardSequence );
				ReceiveRewardEvent.Fire( this );
			} else {
				TryToShowCapsuleWindow();
			}
		}

		void TryToShowCapsuleWindow() {
			var cr = TryGetCapsuleResource();
			if( cr != null ) {
				var ct = _gameData.GetCapsuleById( cr.capsuleTypeId );
				CapsuleWindowInfo info = new CapsuleWindowSimpleInfo( ct );
				Singleton<WinManager>.instance.ShowWindow( info );
			}
		}

		/// <summary>
		/// Ready items are tapped to claim, and capsule items open a window on tap, so neither gets
		/// a hint.
		/// </summary>
		void ShowHint() {
			if( data.viewState == RSItem.EState.ready ) {
				return;
			}

			if( IsCapsuleItem() ) {
				return;
			}

			var text = GetHintText();
			_hint.Show( transform, text, data.realData.exp );
		}

		bool IsCapsuleItem() {
			return TryGetCapsuleResource() != null;
		}

		/// <summary>
		/// The as-cast yields null for any resource that is not a capsule.
		/// </summary>
		CapsuleResource TryGetCapsuleResource() {
			if( data == null ) {
				return null;
			}

			return data.realData.resources[0] as CapsuleResource;
		}

		/// <summary>
		/// Resource kinds not listed give an empty hint text.
		/// </summary>
		string GetHintText() {
			switch( data.realData.resources[0].res ) {
				case EResource.money:
					return SequenceItemHintUtils.GetMoneyText( data.realData.resources[0] as MoneyResource );
				case EResource.capsule:
					return SequenceItemHintUtils.GetCapsuleText( data.realData.resources[0] as CapsuleResource, _gameData );
				case EResource.cardType:
					return SequenceItemHintUtils.GetAbilityText( data.realData.resources[0] as CardTypeResource );
				case EResource.cardAny:
					return Locale.GetText( "ET_REW_SEQ_HINT_ABILITY_ANY" );
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Only not_ready to ready and ready to received animate; other changes, including a first
		/// display, jump straight to the end state.
		/// </summary>
		static string GetAnimatorTrigger( RSItem.EState oldState, RSItem.EState newState ) {
			if( oldState == RSItem.EState.not_ready &&
			    newState == RSItem.EState.ready ) {
				return READY_WITH_ANIM;
			}
			if( oldState == RSItem.EState.ready &&
			    newState == RSItem.EState.received ) {
				return RECEIVED_WITH_ANIM;
			}

			return GetInstantTrigger( newState );
		}

		/// <summary>
		/// Every state other than ready and received, not_ready included, maps to NOT_READY. For
		/// example, received to received gives RECEIVED_INSTANT.
		/// </summary>
		static string GetInstantTrigger( RSItem.EState s ) {
			switch( s ) {
				case RSItem.EState.ready:
					return READY_INSTANT;
				case RSItem.EState.received:
					return RECEIVED_INSTANT;
				default:
					return NOT_READY;
			}
		}

		#endregion




		#region vars

		SequenceItemIcon _icon;
		IGameDataController _gameData;
		SequenceItemHint _hint;

		#endregion
	}
}
