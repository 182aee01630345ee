/*
 * Moves a transform along a Bezier curve with a DOTween tween that runs a parameter from 0 to 1.
 * It can turn the object to face along the curve's tangent and raises OnComplete at the end.
 * SetCurve must be called before Move.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Utils
{
	public class BezierMoveObject
	{
		public event Action<BezierMoveObject> OnComplete;

		private readonly Transform _moveObject;
		private readonly bool _needToRotate;

		private Vector3[] _curve;
		private Tweener _tweener;

// Startup

		public BezierMoveObject(Transform mo, bool needToRotate)
		{
			_moveObject = mo;
			_needToRotate = needToRotate;
		}

// Public methods

		public void SetCurve(Vector3[] curve)
		{
			_curve = curve;
		}

		public void Move(float moveTime, float startDelay, Ease ease)
		{
			// Kills any running tween, so only one tween drives the object.
			Terminate();

			_tweener = DOTween.To(MoveObject, 0, 1, moveTime);
			_tweener.SetEase(ease);
			_tweener.SetDelay(startDelay);
			_tweener.OnComplete(OnMoveComplete);
		}

		public void Terminate()
		{
			if(_tweener != null)
			{
				// Kill(false) stops the tween where it is and does not fire its completion
				// callback.
				_tweener.Kill(false);
				_tweener = null;
			}
		}

// Tweens callbacks

		private void MoveObject(float t)
		{
			_moveObject.localPosition = NorleTia.BezierHelper.GetPoint(_curve, t);
			if(_needToRotate)
			{
				_moveObject.localRotation = Quaternion.LookRotation(NorleTia.BezierHelper.GetFirstDerivative(_curve, t));
			}
		}

		private void OnMoveComplete()
		{
			// The field is cleared before the event, so a handler can call Move again.
			_tweener = null;
			OnComplete.Fire(this);
		}
	}
}
