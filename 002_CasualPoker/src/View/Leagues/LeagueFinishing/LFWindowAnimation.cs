/*
 * Fades a fixed set of UIRect widgets out over 0.35 seconds, then calls a completion callback.
 * Each widget's alpha is the alpha captured when it was added, multiplied by a shared factor that
 * runs from 1 to 0. A widget that started at 0.8 sits at 0.4 when the factor is 0.5. Tweens use
 * this object as their id, so RunAnimation and the reset methods can kill a running fade before
 * starting over. Killing without completing does not fire the pending OnComplete.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	public class LFWindowAnimation : CasualPoker.View.Windows.OverrideAnimation.IOverride
	{
		private const float ANIM_TIME = 0.3f;
		private const float FINISH_DELAY = 0.05f;
		private const Ease ALPHA_EASE = Ease.OutQuad;
		
		private readonly AlphaList _alphaObjects;
		
		private Action _onComplete;
		
		public LFWindowAnimation(UIRect[] ac)
		{
			_alphaObjects = new AlphaList(ac);
		}

		public void RunAnimation(Action onComplete)
		{
			DOTween.Kill(this, false);
			
			_onComplete = onComplete;
			var t = DOTween.To(SetAlpha, 1f, 0f, ANIM_TIME + FINISH_DELAY);
			t.SetEase(ALPHA_EASE);
			t.SetId(this);
			
			t.OnComplete(OnAnimationComplete);
		}

		public void Reset()
		{
			ResetInternal();
			SetAlpha(0f);
		}
		
		public void ResetToStart()
		{
			ResetInternal();
			SetAlpha(1f);
		}
		
		public void AddAlphaRect(UIRect r)
		{
			_alphaObjects.Add(r);
		}
		
		private void ResetInternal()
		{
			_onComplete = null;
			DOTween.Kill(this, false);
		}
		
		private void SetAlpha(float value)
		{
			_alphaObjects.SetAlpha(value);
		}
		
		private void OnAnimationComplete()
		{
			_onComplete.Fire();
		}

		
		private class AlphaList
		{
			/// <summary>
			/// Kept in step with _defaultAlpha: entry i there is the alpha this list's entry i had
			/// when it was stored.
			/// </summary>
			private readonly List<UIRect> _alphaChangers;
			
			private readonly List<float> _defaultAlpha;
			

			public AlphaList(UIRect[] ac)
			{
				_alphaChangers = new List<UIRect>(ac);
				
				_defaultAlpha = new List<float>(_alphaChangers.Count);
				for (int i = 0; i < _alphaChangers.Count; i++)
				{
					_defaultAlpha.Add(_alphaChangers[i].alpha);
				}
			}
			
			
			public void SetAlpha(float value)
			{
				for (int i = 0; i < _alphaChangers.Count; i++)
				{
					var a = _alphaChangers[i];
					a.alpha = _defaultAlpha[i] * value;
				}
			}
			
			public void Add(UIRect r)
			{
				_alphaChangers.Add(r);
				_defaultAlpha.Add(r.alpha);
			}
		}
	}
}
