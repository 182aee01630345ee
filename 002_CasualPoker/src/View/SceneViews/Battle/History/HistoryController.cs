/*
 * Keeps a strip of up to five history cards in a UIGrid, with ability uses and round results and
 * the newest card first. Init must run first. Cards come in three ways: ability cards from the
 * animation manager's OnMoveToHistoryComplete event, rounds through AddRound, and saved history
 * through Restore. All three go through EnqueueSlot. Only the newest card listens for zoom.
 * Zooming it slides the older cards from x 300 to 0 over 0.5 s with a DOTween tween, and a drag
 * end or touch release slides them back. Setting locked closes the strip and turns touch off on
 * every card.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Specials;
using CasualPoker.View.SceneViews.Battle.Abilities;
using CasualPoker.View.SceneViews.Battle.Showdown;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.History
{
	public class HistoryController : MonoBehaviour
	{
		/// <summary>
		/// Upper limit on kept cards. With five slots, enqueuing a sixth makes the count 6, and the
		/// trim loop disposes only index 5, the oldest.
		/// </summary>
		private const int ABILITIES_CARDS_COUNT = 5;

		/// <summary>
		/// X position of the older cards while the strip is collapsed. The newest card at index 0
		/// is never moved by SetCardsPosition.
		/// </summary>
		private const int CARD_POSITION_HIDE = 300;

		private const int CARD_POSITION_SHOW = 0;

		[SerializeField]
		public UIGrid grid;

		[SerializeField]
		public BattleAbilityCardView slotPrefab;

		[SerializeField]
		public RoundHistoryCardView roundSlotPrefab;

		private BAAnimationContext _context;

		private RoundWinnerPopUp _roundWinnerPopUp;

		private SimpleParentPrefabPool<BattleAbilityCardView> _abilityCardPool;

		private IGameDataController _dataController;

		private IBattleController _battleController;

		private List<BaseCardSlot> _slots;

		private bool _shown;

		private bool _locked;

		private Tweener _tweener;

		/// <summary>
		/// Slots are inserted at index 0, so the first entry is the newest card. This is null when
		/// the list is empty.
		/// </summary>
		private BaseCardSlot latestSlot
		{
			get
			{
				return (_slots.Count <= 0) ? null : _slots[0];
			}
		}

		/// <summary>
		/// Setting the same value does nothing. A real change first closes an open strip when
		/// locking. It then resets each slot and enables or disables touch on each card to match.
		/// </summary>
		public bool locked
		{
			get
			{
				return _locked;
			}
			set
			{
				if (value != _locked)
				{
					_locked = value;
					if (_locked && _shown)
					{
						HideHistoryView(null);
					}
					foreach (BaseCardSlot slot in _slots)
					{
						slot.Reset();
						slot.touchController.SetEnabledVariables(!value, false, true);
					}
				}
			}
		}

		/// <summary>
		/// Must run before any add or lock change, because _slots and the pool are created here.
		/// The grid's children are cleared, and the ability-card pool is parented to this object.
		/// </summary>
		public void Init(BAAnimationContext context, RoundWinnerPopUp roundWinnerPopUp, IGameDataController gameDataController, IBattleController battleController)
		{
			_context = context;
			_dataController = gameDataController;
			_battleController = battleController;
			_context.animManager.OnMoveToHistoryComplete += AddAbility;
			_roundWinnerPopUp = roundWinnerPopUp;
			GameObjectUtils.ClearChildren(grid.transform);
			_abilityCardPool = new SimpleParentPrefabPool<BattleAbilityCardView>(base.transform, slotPrefab);
			_slots = new List<BaseCardSlot>();
		}

		/// <summary>
		/// The slot takes its own card from the pool and copies only this view's data. The passed
		/// view is not reused.
		/// </summary>
		public void AddAbility(BattleAbilityCardView abilityCardView)
		{
			EnqueueSlot(new AbilityCardSlot(this, abilityCardView.extendedAbilityData));
		}

		public void AddRound(RoundWinnerData roundData)
		{
			// Passing true plays the zoom animation, which Restore skips by passing false.
			EnqueueSlot(new RoundCardSlot(this, roundData, true));
		}

		/// <summary>
		/// Elements are enqueued in list order and each goes to the front, so the last element ends
		/// up as the newest card and only the last five remain. Elements of type Undefined are
		/// skipped.
		/// </summary>
		public void Restore(List<HistoryElement> history)
		{
			foreach (HistoryElement element in history)
			{
				HistoryElement.HistoryElementType type = element.type;
				if (type != HistoryElement.HistoryElementType.Ability)
				{
					if (type == HistoryElement.HistoryElementType.RoundFinish)
					{
						// Round cards are rebuilt with the current user and rival from the battle
						// controller, not with stored player data.
						HistoryRoundData roundData = element as HistoryRoundData;
						RoundWinnerData data = new RoundWinnerData();
						data.data = roundData.data;
						data.userData = _battleController.user;
						data.rivalData = _battleController.rival;
						EnqueueSlot(new RoundCardSlot(this, data, false));
					}
				}
				else
				{
					HistoryAbilityData abilityData = element as HistoryAbilityData;
					BAData extendedAbilityData = new BAData();
					// A restored ability gets a state built from its current usePrice and no card
					// specials. It is flagged as history, clickable and owned by the hero when
					// isHero is set.
					BattleAbilityState state = new BattleAbilityState(true, _dataController.GetAbilityDataByName(abilityData.abilityName).usePrice, new ECardSpecial[0]);
					extendedAbilityData.isHistory = true;
					extendedAbilityData.isUser = abilityData.isHero;
					extendedAbilityData.isClickable = true;
					extendedAbilityData.ability = new BattleAbility(state, _dataController.GetAbilityDataByName(abilityData.abilityName));
					EnqueueSlot(new AbilityCardSlot(this, extendedAbilityData));
				}
			}
		}

		/// <summary>
		/// The order matters here. An open strip is closed first, which also resubscribes zoom on
		/// the old newest card. The subscription is then taken off that card and put on the new
		/// one, so exactly one card opens the strip.
		/// </summary>
		private void EnqueueSlot(BaseCardSlot slot)
		{
			if (_shown)
			{
				HideHistoryView(null);
			}
			if (latestSlot != null && !_shown)
			{
				latestSlot.touchController.OnZoom -= ShowHistoryView;
			}
			// The new card's touch follows the current lock state.
			slot.touchController.SetEnabledVariables(!locked, false, true);
			_slots.Insert(0, slot);
			slot.transform.parent = grid.transform;
			slot.transform.localScale = Vector3.one;
			if (latestSlot != null && !_shown)
			{
				latestSlot.touchController.OnZoom += ShowHistoryView;
			}
			// This trims to ABILITIES_CARDS_COUNT cards, working from the oldest. Dispose
			// returns ability cards to the pool and destroys round cards.
			for (int i = _slots.Count - 1; i >= ABILITIES_CARDS_COUNT; i--)
			{
				_slots[i].Dispose();
				_slots.RemoveAt(i);
			}
			// After trimming, each card's object is renamed to its index, 0 to n-1.
			for (int j = 0; j < _slots.Count; j++)
			{
				_slots[j].transform.name = j.ToString();
			}
			grid.Reposition();
			// Any slide in progress is stopped, and the older cards snap to the hidden position. A
			// new card therefore always arrives with the strip collapsed.
			KillTweener();
			SetCardsPosition(CARD_POSITION_HIDE);
		}

		/// <summary>
		/// While open, the newest card no longer opens the strip. The global drag-end and press
		/// events are hooked so that any release closes it.
		/// </summary>
		private void ShowHistoryView()
		{
			_shown = true;
			latestSlot.touchController.OnZoom -= ShowHistoryView;
			UICamera.onDragEnd += HideHistoryView;
			UICamera.onPress += CheckTouchCount;
			RunTweener(true);
		}

		private void HideHistoryView(GameObject go)
		{
			_shown = false;
			UICamera.onDragEnd -= HideHistoryView;
			UICamera.onPress -= CheckTouchCount;
			latestSlot.touchController.OnZoom += ShowHistoryView;
			RunTweener(false);
			foreach (BaseCardSlot slot in _slots)
			{
				slot.Reset();
			}
		}

		private void CheckTouchCount(GameObject go, bool state)
		{
			// Only the release of a press (state false) closes the strip.
			if (!state)
			{
				HideHistoryView(null);
			}
		}

		/// <summary>
		/// Starts at index 1 so the newest card stays in place. The method is also the setter for
		/// the DOTween value tween.
		/// </summary>
		private void SetCardsPosition(float x)
		{
			for (int i = 1; i < _slots.Count; i++)
			{
				BaseCardSlot slot = _slots[i];
				slot.transform.SetPosX(x);
			}
		}

		/// <summary>
		/// Unsubscribes from the animation manager and disposes every slot. The UICamera handlers
		/// are removed only when at least one slot exists.
		/// </summary>
		private void OnDestroy()
		{
			KillTweener();
			_context.animManager.OnMoveToHistoryComplete -= AddAbility;
			if (latestSlot != null)
			{
				latestSlot.touchController.OnZoom -= ShowHistoryView;
				UICamera.onDragEnd -= HideHistoryView;
				UICamera.onPress -= CheckTouchCount;
			}
			foreach (BaseCardSlot slot in _slots)
			{
				slot.Dispose();
			}
			_slots.Clear();
		}

		private void RunTweener(bool show)
		{
			KillTweener();
			// Show tweens x from 300 to 0, and hide tweens from 0 to 300, each over 0.5 s.
			int to = (!show) ? CARD_POSITION_HIDE : CARD_POSITION_SHOW;
			int from = (!show) ? CARD_POSITION_SHOW : CARD_POSITION_HIDE;
			_tweener = DOTween.To(SetCardsPosition, from, to, 0.5f);
		}

		private void KillTweener()
		{
			if (_tweener != null)
			{
				_tweener.Kill();
				_tweener = null;
			}
		}

		/// <summary>
		/// Wraps one card view for the strip. It exposes the touch controller and transform used
		/// for layout and zoom wiring. Reset clears the visual state, and Dispose releases the
		/// card.
		/// </summary>
		private abstract class BaseCardSlot : IDisposable
		{
			protected readonly HistoryController owner;

			public abstract BattleAbilityCardTouchController touchController { get; }

			public Transform transform { get; protected set; }

			public BaseCardSlot(HistoryController owner)
			{
				this.owner = owner;
			}

			public abstract void Reset();

			public abstract void Dispose();
		}

		/// <summary>
		/// Ability cards come from the owner's pool. Dispose deactivates the card and returns it to
		/// the pool instead of destroying it.
		/// </summary>
		private class AbilityCardSlot : BaseCardSlot
		{
			private BattleAbilityCardView _card;

			public override BattleAbilityCardTouchController touchController
			{
				get
				{
					return _card.touchController;
				}
			}

			public AbilityCardSlot(HistoryController owner, BAData data)
				: base(owner)
			{
				_card = owner._abilityCardPool.GetObject();
				_card.CheckInit(owner._context);
				_card.SetData(data);
				_card.gameObject.SetActive(true);
				transform = _card.transform;
			}

			public override void Reset()
			{
				_card.ResetState();
			}

			public override void Dispose()
			{
				_card.ResetState();
				_card.gameObject.SetActive(false);
				owner._abilityCardPool.ReturnObject(_card);
			}
		}

		/// <summary>
		/// Round cards are instantiated under the grid and destroyed on Dispose. Zooming one shows
		/// its data in the round winner popup and registers it with the description back view, and
		/// zooming out reverses both.
		/// </summary>
		private class RoundCardSlot : BaseCardSlot
		{
			private RoundHistoryCardView _card;

			private RoundWinnerData _data;

			public override BattleAbilityCardTouchController touchController
			{
				get
				{
					return _card.touchController;
				}
			}

			public RoundCardSlot(HistoryController owner, RoundWinnerData data, bool inGame)
				: base(owner)
			{
				_data = data;
				_card = GameObjectUtils.AddChildSimple<RoundHistoryCardView>(owner.grid.transform, owner.roundSlotPrefab, true, false);
				_card.touchController.Init(owner._context.touchState);
				_card.touchController.OnZoom += OnZoomHandler;
				_card.touchController.OnZoomOut += OnZoomOutHandler;
				_card.gameObject.SetActive(true);
				transform = _card.transform;
				if (inGame)
				{
					_card.RunZoomAnimation();
				}
			}

			/// <summary>
			/// Reset also runs the zoom-out handler, so the popup and back view are closed.
			/// </summary>
			public override void Reset()
			{
				_card.ResetState();
				OnZoomOutHandler();
			}

			/// <summary>
			/// The touch handlers are removed before the object is destroyed.
			/// </summary>
			public override void Dispose()
			{
				OnZoomOutHandler();
				_card.touchController.OnZoom -= OnZoomHandler;
				_card.touchController.OnZoomOut -= OnZoomOutHandler;
				_card.ResetState();
				_card.gameObject.SetActive(false);
				UnityEngine.Object.Destroy(_card.gameObject);
			}

			private void OnZoomHandler()
			{
				_card.selected = true;
				owner._roundWinnerPopUp.ShowHistory(_data);
				owner._context.descView.back.Show(this);
			}

			private void OnZoomOutHandler()
			{
				_card.selected = false;
				owner._roundWinnerPopUp.HideHistory(_data);
				owner._context.descView.back.Hide(this);
			}
		}
	}
}
