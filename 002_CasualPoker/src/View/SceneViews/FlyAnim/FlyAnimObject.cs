/*
 * Moves one instance of a prefab along a cubic Bezier curve from a source to a target transform,
 * with optional scale-pulse effects at both ends. Init builds the moving child and the effect
 * children and must run before any other call. On arrival the object raises OnFlyComplete and
 * plays the end effect. After flyTurnOffDelay it hides itself and raises OnComplete, which the
 * owning controller uses to return it to its pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	public class FlyAnimObject : MonoBehaviour
	{
		[SerializeField]
		protected Transform _moveObjectPrefab;

		[SerializeField]
		protected Transform _startEffectPrefab;

		[SerializeField]
		protected Transform _endEffectPrefab;

		[SerializeField]
		protected FlyAnimSettings _settings;

        private Transform[] _additionalPoints;
		private BezierMoveObject _bezierMoveObject;
		private Transform _trans;
		private GameObject _go;
		private Transform _moveObj;
		private List<Vector3> _tempPoints;
		private IFlyAnimScale _startEffect;
		private IFlyAnimScale _endEffect;
		private Transform _targetTrans;
		private UIWidget _depthSortWidget;

		public Action<FlyAnimObject> OnComplete;
		public Action<FlyAnimObject> OnFlyComplete;

		public void Init(Transform[] additionalPoints, UIWidget depthSortWidget)
		{
			_trans = transform;
			_go = _trans.gameObject;
			_additionalPoints = additionalPoints;
			_depthSortWidget = depthSortWidget;

            _moveObj = _trans.AddChildSimple(_moveObjectPrefab);
            SetDepthSortWidget(_moveObj);
			_startEffect = CreateAnimScale(_startEffectPrefab);
			_endEffect = CreateAnimScale(_endEffectPrefab);

			_bezierMoveObject = new BezierMoveObject(_moveObj, false);
			_bezierMoveObject.OnComplete += OnAnimComplete;

			_startEffect.Terminate();
			_endEffect.Terminate();

			_tempPoints = new List<Vector3>();
		}

		private void OnDestroy()
		{
			Terminate();
		}

		public void RunAnimation(Transform fromPos, Transform toPos)
		{
			// Resets any run in progress, including a pending turn-off delay, so the object can be
			// reused mid-flight.
			Terminate();

			// Endpoints are converted into this object's local space to match the localPosition
			// assignment to _moveObj below.
			Vector3 p0 = _trans.InverseTransformPoint(fromPos.position);
			Vector3 p3 = _trans.InverseTransformPoint(toPos.position);

			FillTempPoints();
			// The control point nearest the start is removed first, then the nearest remaining one
			// to the end is taken, so the two differ. For example, points at x=-1 and x=1 with the
			// start at x=-3 and the end at x=3 give p1 at -1 and p2 at 1. With fewer than two
			// points, the missing ones fall back to the local origin.
			Vector3 p1 = PopClosestTempPoint(p0);
			Vector3 p2 = PopClosestTempPoint(p3);

			_bezierMoveObject.SetCurve(new[]{ p0, p1, p2, p3 });
			_moveObj.localPosition = p0;

			_go.SetActive(true);

			_startEffect.Run(fromPos);
			_targetTrans = toPos;
			_bezierMoveObject.Move(_settings.flyAnimTime, _settings.flyDelay, _settings.flyEase);
		}

		public void Terminate()
		{
			_targetTrans = null;
			_go.SetActive(false);
			_startEffect.Terminate();
			_endEffect.Terminate();
			// Cancels a scheduled turn-off so that an old run cannot hide the object or raise
			// OnComplete after a restart.
			Timer.instance.Remove(OnTurnOffDelayComplete);

			_bezierMoveObject.Terminate();
		}

		private void SetDepthSortWidget(Transform obj)
		{
			if (_depthSortWidget != null)
			{
				UISortBehaviour sortBehav = obj.GetComponent<UISortBehaviour>();

				if (sortBehav != null)
				{
					sortBehav.SetOverrideWidget(_depthSortWidget);
				}
			}
		}

		private IFlyAnimScale CreateAnimScale(Transform prefab)
		{
			if (prefab != null)
            {
                Transform t = _trans.AddChildSimple(prefab);
                SetDepthSortWidget(t);
                return new FlyAnimScale(t, _settings);
            }

            return MockFlyAnimScale.NULL_ANIM;
        }

		private void FillTempPoints()
		{
			_tempPoints.Clear();

			foreach (Transform t in _additionalPoints)
			{
				_tempPoints.Add(t.localPosition);
			}
		}

		private void OnAnimComplete(BezierMoveObject mo)
		{
			OnFlyComplete.Fire(this);

			Timer.instance.AddDelayCall(OnTurnOffDelayComplete, _settings.flyTurnOffDelay);

			_endEffect.Run(_targetTrans);
		}

		private void OnTurnOffDelayComplete()
		{
			_go.SetActive(false);
			_startEffect.Terminate();
			_endEffect.Terminate();
			OnComplete.Fire(this);
		}

		private Vector3 PopClosestTempPoint(Vector3 p)
		{
			float minSqDist = float.MaxValue;
			int minI = -1;

			for (int i = 0; i < _tempPoints.Count; i++)
			{
				Vector3 d = _tempPoints[i] - p;
				if (d.sqrMagnitude < minSqDist)
				{
					minSqDist = d.sqrMagnitude;
					minI = i;
				}
			}

			if (minI >= 0)
			{
				Vector3 r = _tempPoints[minI];
				_tempPoints.RemoveAt(minI);
				return r;
			}

			return Vector3.zero;
		}
	}
}
