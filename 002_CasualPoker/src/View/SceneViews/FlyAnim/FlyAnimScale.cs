/*
 * Pulses a target transform's scale toward scaleMinValue and back while an effect object is shown
 * at the target's position.
 */
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	public class FlyAnimScale : IFlyAnimScale
	{
		private readonly FlyAnimSettings _settings;
		private readonly Transform _effectTrans;
		private readonly GameObject _effectGO;
		private Transform _trans;

		public FlyAnimScale(Transform trans, FlyAnimSettings s)
		{
			_settings = s;
			_effectTrans = trans;
			_effectGO = trans.gameObject;
		}

		public void Run(Transform t)
		{
			Terminate();

			_trans = t;

			_trans.DOKill();
			// A yoyo with two loops shrinks the target and returns it, taking twice scaleHalfTime
			// in total; the preceding DOKill cancels any other tween on the same target.
			Tweener tw = _trans.DOScale(_settings.scaleMinValue, _settings.scaleHalfTime).SetEase(_settings.scaleEase).SetLoops(2, LoopType.Yoyo).OnComplete(OnComplete);

			_effectTrans.position = t.position;
			
			_effectGO.SetActive(true);
		}

		public void Terminate()
		{
			_effectGO.SetActive(false);

			if (_trans != null)
			{
				_trans.DOKill();
				_trans.localScale = Vector3.one;
				_trans = null;
			}
		}

		/// <summary>
		/// Clearing the target here means a later Terminate no longer resets its scale.
		/// </summary>
		private void OnComplete()
		{
			_trans = null;
		}
	}
}
