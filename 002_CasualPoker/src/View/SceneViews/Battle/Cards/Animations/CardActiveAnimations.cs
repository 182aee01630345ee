/*
 * Estimates how long until a card's running animations finish. It stores absolute end times,
 * Time.time plus configured durations, for each handler in separate base and effect lists. With
 * two lists, one handler can hold a move or turn mark and an effect mark at the same time.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	public class CardActiveAnimations
	{
		private readonly CardAnimationSettings _settings;

		private readonly ActiveAnimationList _baseAnimations;

		private readonly ActiveAnimationList _effectAnimations;

		public CardActiveAnimations (CardAnimationSettings settings)
		{
			_settings = settings;
			_baseAnimations = new ActiveAnimationList ();
			_effectAnimations = new ActiveAnimationList ();
		}

		public void ResetAll ()
		{
			_baseAnimations.FlushAll ();
			_effectAnimations.FlushAll ();
		}

		public void AddMoveAnimation (object h, float delay)
		{
			float time = Time.time + delay + _settings.moveTime;
			_baseAnimations.SetMark (h, time);
		}

		public void AddTurnAnimation (object h)
		{
			float time = Time.time + _settings.turnTime;
			_baseAnimations.SetMark (h, time);
		}

		public void AddBurnAnimation (object h)
		{
			float time = Time.time + _settings.burnEffectTime;
			_effectAnimations.SetMark (h, time);
		}

		public void AddEffectAnimation (object h, bool isUser)
		{
			float time = isUser ? _settings.userEffectTime : _settings.rivalEffectTime;
			time += Time.time;
			_effectAnimations.SetMark (h, time);
		}

		/// <summary>
		/// Example: at time 10, a move with delay 0.5 and moveTime 1 ends at 11.5, and an effect
		/// ends at 10.8, giving 1.5. With nothing running, both lists return the current time, so
		/// the result is 0.
		/// </summary>
		public float GetMaxDelayForComplete ()
		{
			float now = Time.time;
			float baseTime = _baseAnimations.GetMaxTime (now) - now;
			float effectsTime = _effectAnimations.GetMaxTime (now) - now;
			return Mathf.Max (baseTime, effectsTime);
		}
	}
}
