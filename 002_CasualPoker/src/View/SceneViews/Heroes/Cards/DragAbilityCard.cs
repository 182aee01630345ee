/*
 * Extends the ability card so it can be dragged between places in the UI. While dragging, the card
 * is reparented to an "over" container and follows the pointer through a LagPosition component.
 * Drag and click events are passed on to listeners, which decide where the card goes. MoveTo then
 * tweens it there and makes the target its new home parent. Drag input is ignored unless drag mode
 * is on and the tutorial flag in AbilitiesViewDragController allows it.
 */
using System;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using Utils.Behaviours;
using Utils.Ngui;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Cards
{
	public class DragAbilityCard : AbilityCard
	{
		private const float MOVE_ANIM_TIME = 0.4f;
		
		#region Events
		public event Action<DragAbilityCard> OnDragClick;
		public event Action<DragAbilityCard> OnDragStart;
		public event Action<DragAbilityCard> OnDragEnd;
		public event Action<DragAbilityCard> OnDrag;
		#endregion
		
		[SerializeField]
		private LagPosition _dragLagPosition;

		private UIRoot _root;
		private bool _isDragMode;
		private Transform _trans;

		private Transform _overParent;
		private Transform _defaultParent;

		private bool _isDragging;

		/// <summary>
		/// The cast succeeds because CreateAnimations below always builds an
		/// AbilityCardDragAnimations.
		/// </summary>
		private AbilityCardDragAnimations dragAnimation { get { return _animations as AbilityCardDragAnimations; } }

		public void SetOverParent(Transform overParent)
		{
			_overParent = overParent;
		}

		public override void Init()
		{
			base.Init();
			_trans = transform;
			// The parent at Init time becomes the home the card returns to; MoveTo replaces it
			// later.
			_defaultParent = _trans.parent;

			eventListener.onDragStart += DragStartHandler;
			eventListener.onDragEnd += DragEndHandler;
			eventListener.onDrag += DragHandler;
			_root = GameObjectUtils.FindComponentInParents<UIRoot>(_trans);
		}

		public void SetDragMode(bool value)
		{
			if (_isDragMode == value)
				return;
				
			_isDragMode = value;
			if (_isDragMode)
			{
				// Drag animations are enabled only for cards in the hand, but turning the mode off
				// always disables them and also clears any selection.
				if (isInHand)
				{
					dragAnimation.EnableDragMode();
				}
			}
			else
			{
				dragAnimation.DisableDragMode();
				dragAnimation.Deselect();
			}
		}

		public bool CheckIsMouseOver()
		{
			return _clickCollider.IsMouseOver();
		}

		public void DragOver()
		{
			dragAnimation.Select();
		}

		public void DragOut()
		{
			dragAnimation.Deselect();
		}

		public override void ResetAll()
		{
			_isDragging = false;
			_isDragMode = false;

			// The card may still sit under the drag container, so it is put back under its home
			// parent before its transform is reset.
			if (_trans.parent != _defaultParent)
				SetNewParent(_defaultParent);

			_dragLagPosition.enabled = false;
			
			// DOKill(false) stops a running move without completing it, so OnMoveComplete does not
			// fire during the reset.
			_trans.DOKill(false);
			_trans.Reset();
			
			base.ResetAll();
		}

		public void AddAtStartAndMoveTo(Transform newParent)
		{			
			// Reparenting first keeps the world position, so the tween starts where the card is
			// and slides it to local zero under the new parent.
			SetNewParent(newParent);
			MoveTo(newParent, false);
		}

		public void MoveTo(Transform newParent, bool instant)
		{
			// The target becomes the home parent immediately, so a ResetAll during the tween still
			// returns the card there.
			_defaultParent = newParent;
			// Killing earlier tweens and the lag follower stops them from fighting the new move.
			_trans.DOKill();
			_dragLagPosition.enabled = false;
			if (instant)
			{
				OnMoveComplete();
			}
			else
			{
				_trans.DOMove(_defaultParent.position, MOVE_ANIM_TIME).SetEase(Ease.InOutExpo).OnComplete(OnMoveComplete);
			}
		}

		protected override AbilityCardAnimations CreateAnimations(Transform trans)
		{
			return new AbilityCardDragAnimations(trans);
		}

		protected override void ClickHandler(GameObject go)
		{
			// In drag mode a click is reported as OnDragClick instead of the base card's click
			// handling.
			if (_isDragMode)
			{
				ActionExtension.Fire(OnDragClick, this);
			}
			else
			{
				base.ClickHandler(go);
			}
		}

		private void OnMoveComplete()
		{
			SetNewParent(_defaultParent);
			// The tween ends at the parent's world position; zeroing the local position removes
			// any leftover offset.
			_trans.localPosition = Vector3.zero;
		}

		private void DragStartHandler(GameObject go)
		{
			if (!_isDragMode || AbilitiesViewDragController.isDraggingDisabledForTutorial)
				return;

			_isDragging = true;
			// The reparent keeps the world position. The lag target is then set to the new local
			// position, so the card does not jump when dragging starts.
			SetNewParent(_overParent);
			_dragLagPosition.SetTargetPosition(_trans.localPosition);
			ActionExtension.Fire(OnDragStart, this);
		}

		private void DragEndHandler(GameObject go)
		{
			// A drag end with no matching accepted drag start is ignored.
			if (!_isDragMode || !_isDragging || AbilitiesViewDragController.isDraggingDisabledForTutorial)
				return;

			_isDragging = false;
			_dragLagPosition.enabled = false;
			
			ActionExtension.Fire(OnDragEnd, this);
		}

		private void DragHandler(GameObject go, Vector2 delta)
		{
			if (!_isDragMode || AbilitiesViewDragController.isDraggingDisabledForTutorial)
				return;

			// Pointer deltas are in screen pixels and are scaled into UI units; for example, a
			// delta of 10 with pixelSizeAdjustment 2 moves the target by 20.
			float coef = _root.pixelSizeAdjustment;
			Vector3 deltaPos = new Vector3(delta.x * coef, delta.y * coef);
			_dragLagPosition.AddDeltaToTarget(deltaPos);
			ActionExtension.Fire(OnDrag, this);
		}

		private void SetNewParent(Transform newParent)
		{
			_trans.SetParent(newParent, true);
			// NGUI is told the parent changed so widgets under the card refresh against their new
			// panel.
			NGUITools.MarkParentAsChanged(gameObject);
		}

	}
}
