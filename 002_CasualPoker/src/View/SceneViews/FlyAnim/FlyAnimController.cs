/*
 * Runs pooled fly animations from one transform to another and tells callers when each arrives.
 * Init must run before everything else: it creates the pool and sets each new pooled object up
 * with the shared curve points and depth widget. It also instantiates the points prefab.
 * RunAnimation takes an object from the pool and stores its optional callback, keyed by that
 * object. The callback fires when the object reaches its target, while the object goes back to the
 * pool only after its full completion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	public class FlyAnimController : MonoBehaviour
	{
		[SerializeField]
		protected FlyAnimAdditionalPoints _additionalPointsPrefab;

		[SerializeField]
		protected FlyAnimObject _flyAnimationPrefab;

		[SerializeField]
		protected Transform _poolParent;

		private FlyAnimAdditionalPoints _additionalPoints;
		private SimpleParentPrefabPool<FlyAnimObject> _pool;
		private Dictionary<FlyAnimObject, Action> _callbacks;
		private UIWidget _depthSortWidget;

		public bool hasActiveWaitCallbacks
		{
			get { return _callbacks.Count > 0; }
		}

		public bool hasActiveAnimations
		{
			get { return _pool.activeObjectsCount > 0; }
		}

		public void Init(UIWidget depthSortWidget)
		{
			_pool = new SimpleParentPrefabPool<FlyAnimObject>(_poolParent, _flyAnimationPrefab);
			_pool.OnCreateObject += OnCreateObject;
			_pool.OnFlushObject += OnFlushObject;
			_depthSortWidget = depthSortWidget;
			_callbacks = new Dictionary<FlyAnimObject, Action>();
			_additionalPoints = transform.AddChildSimple(_additionalPointsPrefab);
		}

		public virtual void RunAnimation(Transform fromT, Transform toT, Action onComplete = null)
		{
			FlyAnimObject obj = _pool.GetObject();

			OnRunAnimation(obj);

			if (onComplete != null)
			{
				_callbacks.Add(obj, onComplete);
			}

			obj.RunAnimation(fromT, toT);
		}

		/// <summary>
		/// Does nothing before Init. Flushing terminates every pooled object, and pending callbacks
		/// are dropped without being called.
		/// </summary>
		public void Terminate()
		{
			if (_pool != null)
			{
				_pool.Flush();
				_callbacks.Clear();
			}
		}

		protected virtual void OnTerminate()
		{
		}

		protected virtual void OnRunAnimation(FlyAnimObject fao)
		{}

		private void OnCreateObject(FlyAnimObject mfa)
		{
			mfa.Init(_additionalPoints.points, _depthSortWidget);
			mfa.transform.SetLayerRecursively(gameObject.layer);
			mfa.OnComplete += OnAnimComplete;
			mfa.OnFlyComplete += OnFlyComplete;
		}

		private void OnFlushObject(FlyAnimObject mfa)
		{
			mfa.Terminate();
		}

		private void OnFlyComplete(FlyAnimObject mfa)
		{
			Action callback;

			if (_callbacks.TryGetValue(mfa, out callback))
			{
				_callbacks.Remove(mfa);
				callback();
			}
		}

		private void OnAnimComplete(FlyAnimObject mfa)
		{
			_pool.ReturnObject(mfa);
		}
	}
}
