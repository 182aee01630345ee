/*
 * Lets an object be lifted above the window blackout by moving a chosen transform under the
 * permanent over-blackout parent, and put back later. While the object is lifted, the listed
 * colliders are disabled and the listed objects hidden, and returning it re-enables them. The
 * remembered previous parent also marks the lifted state, and the object is returned automatically
 * before a scene unloads. Visibility on screen is a separate flag that starts true and raises
 * OnVisibilityChanged only when it changes.
 */
using UnityEngine;
using System;
using CasualPoker.View.GameLoading;

namespace CasualPoker.View.Permanent
{
	public class OverBlackoutView : MonoBehaviour
	{
		[SerializeField]
		protected Collider[] _collidersToDisable;

		[SerializeField]
		protected GameObject[] _objectsToDisable;

		[SerializeField]
		protected Transform _moveTrans;

		[SerializeField]
		protected bool _worldPositionStays;

		private Transform _returnParent;

		private bool _isVisibleOnScreen;

		
		public bool isOverBlackout
		{
			// The object counts as lifted exactly while a previous parent is remembered.
			get { return _returnParent != null; }
		}

		public bool isVisibleOnScreen
		{
			get { return _isVisibleOnScreen; }
		}

		public event Action<bool> OnVisibilityChanged;

		private void Awake()
		{
			GameLoader.OnBeforeSceneUnload += OnBeforeSceneUnload;
			
			_isVisibleOnScreen = true;
		}

		public void ShowOverBlackout()
		{
			// The parent must be captured before reparenting, or it would already be the overlay
			// parent.
			_returnParent = _moveTrans.parent;
			SetMoveTransParent(ResourceSingletonBehaviour<PermanentViewManager>.instance.overWindowBlackoutParent, true);
		}

		public void ReturnToPrevParent()
		{
			// Expects a prior ShowOverBlackout, because it reparents to the remembered parent.
			SetMoveTransParent(_returnParent, false);
			_returnParent = null;
		}

		public void SetVisibleOnScreen(bool value)
		{
			if (_isVisibleOnScreen != value)
			{
				_isVisibleOnScreen = value;
				OnVisibilityChanged.Fire(_isVisibleOnScreen);
			}
		}

		private void OnBeforeSceneUnload()
		{
			// Puts the transform back before unload so it is not left under the overlay parent.
			if (isOverBlackout)
			{
				ReturnToPrevParent();
			}
		}

		private void OnDestroy()
		{
			GameLoader.OnBeforeSceneUnload -= OnBeforeSceneUnload;
		}

		private void SetMoveTransParent(Transform t, bool isPermanentView)
		{
			GameObject go = t.gameObject;
			
			GameObjectUtils.AddTo(_moveTrans, go, !_worldPositionStays, true);

			foreach (Collider c in _collidersToDisable)
			{
				c.enabled = !isPermanentView;
			}

			foreach (GameObject obj in _objectsToDisable)
			{
				obj.SetActive(!isPermanentView);
			}
			
			// Tells NGUI the hierarchy changed, so widgets under the moved object pick up their
			// new panel.
			NGUITools.MarkParentAsChanged(go);
		}
	}
}
