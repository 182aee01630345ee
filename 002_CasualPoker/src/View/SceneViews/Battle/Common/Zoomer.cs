/*
 * Moves a transform between its original parent and a zoom parent, and animates it back to one
 * fixed rest position and scale. StartAnimation reparents while keeping the world pose, then
 * tweens local position and scale to the rest values, so the object appears to travel from where
 * it was. Reset and ResetToZoomState snap to the rest pose without any tween. Running tweens on
 * the transform are killed before each change, and AnimCompleted fires when the scale tween
 * finishes.
 */
using CasualPoker.Audio;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Common
{
    public class Zoomer
	{
        /// <summary>
        /// Chooses which direction of StartAnimation plays the zoom sound.
        /// </summary>
        public enum WhenPlayZoomSound
        {
            DuringZooming,
            DuringUnzooming
        }


		private readonly Transform _trans;
		private readonly GameObject _gameObject;
		private readonly Transform _originalParent;
		private readonly Vector3 _normalPosition;
		private readonly Vector3 _normalScale;
		private readonly ZoomSettings _settings;
		private readonly Transform _zoomParent;

        public WhenPlayZoomSound whenPlayZoomSound = WhenPlayZoomSound.DuringZooming;


        // The rest pose is the transform's local position and scale at construction.
        public Zoomer(ZoomSettings settings, Transform originalTransform, Transform zoomParent)
            : this(settings, originalTransform, zoomParent, originalTransform.localPosition, originalTransform.localScale) { }

        public Zoomer(ZoomSettings settings, Transform originalTransform, Transform zoomParent, Vector3 normalPosition, Vector3 normalScale)
		{
			_originalParent = originalTransform.parent;

			_gameObject = originalTransform.gameObject;

			_normalPosition = normalPosition;

			_trans = _gameObject.transform;

			_normalScale = normalScale;

			_zoomParent = zoomParent;

			_settings = settings;
		}


		/// <summary>
		/// Reparenting happens at the start of StartAnimation, so this is already true while a
		/// zoom-in tween is still running.
		/// </summary>
		public bool isZoomed
		{
			get
			{
				return this._trans.parent == _zoomParent;
			}
		}


		public event System.Action AnimCompleted;

        public void StartAnimation(bool isZoomAnimation, Ease customEase = Ease.Unset)
		{
            // The sound plays on zoom-in when the setting is DuringZooming and on zoom-out when it
            // is DuringUnzooming; e.g. isZoomAnimation false with DuringUnzooming gives false ==
            // false, so it plays.
            if (isZoomAnimation == (whenPlayZoomSound == WhenPlayZoomSound.DuringZooming))
            {
                CPAudioController.PlayEvent(EEventTag.BattleAbilityZoom);
            }

			this.ClearTweeners();

			this.SetParent(isZoomAnimation ? _zoomParent : _originalParent, true);

			Tweener t = _trans.DOLocalMove(_normalPosition, _settings.zoomAnimTime);

			SetUpTweener(t, customEase);

			t = _trans.DOScale(_normalScale, _settings.zoomAnimTime);

			SetUpTweener(t, customEase);

			// Only the scale tween reports completion; both tweens share the same duration, ease
			// and start offset.
			t.OnComplete(this.OnComplete);
		}



		public void Reset()
		{
			Reset(_originalParent);
		}


		public void ResetToZoomState()
		{
			Reset(_zoomParent);
		}


		public void ClearTweeners()
		{
			_trans.DOKill(false);
		}



		private void Reset(Transform parent)
		{
			this.ClearTweeners();

			this.SetParent(parent, false);

			this._trans.localPosition = _normalPosition;

			this._trans.localScale = _normalScale;
		}


		private void SetParent(Transform parent, bool worldPositionStays)
		{
			// The layer is copied to the whole hierarchy even when the parent is unchanged.
			if (this._gameObject.layer != parent.gameObject.layer)
			{
				GameObjectUtils.SetLayerRecursively(this._trans, parent.gameObject.layer);
			}

			if (this._trans.parent == parent)
			{
				return;
			}

			this._trans.SetParent(parent, worldPositionStays);

			// Rotation is cleared after every actual reparent, so no tilt from the old parent is
			// kept.
			_trans.localRotation = Quaternion.identity;

			NGUITools.MarkParentAsChanged(parent.gameObject);
		}


		private void OnComplete()
		{
			this.AnimCompleted.Fire();
		}


		private void SetUpTweener(Tweener t, Ease customEase)
		{
			if (customEase == DG.Tweening.Ease.Unset)
			{
				customEase = _settings.zoomEase;
			}

			t.SetEase(customEase);

			// Jumps ahead to zoomStartTweenTime so that only realAnimTime of motion remains, and
			// the true argument keeps the tween playing from there.
			t.Goto(_settings.zoomStartTweenTime, true);
		}
	}
}
