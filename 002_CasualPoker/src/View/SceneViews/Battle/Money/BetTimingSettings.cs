/*
 * ScriptableObject asset holding the battle chip timings, with its defaults set here.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Money
{
	[CreateAssetMenu(fileName = "BetTimingSettings", menuName = "Casual Poker/BetTimingSettings")]
	public class BetTimingSettings : ScriptableObject
	{
		[SerializeField]
		protected float _chipsMovementTime = 0.7f;

		[SerializeField]
		protected float _betPause = 0.5f;

		[SerializeField]
		protected float _opponentActionTiming = 1f;

		public float opponentActionTiming
		{
			get
			{
				return _opponentActionTiming;
			}
		}

		public float chipsMovementTime
		{
			get
			{
				return _chipsMovementTime;
			}
		}

		public float betPause
		{
			get
			{
				return _betPause;
			}
		}
	}
}
