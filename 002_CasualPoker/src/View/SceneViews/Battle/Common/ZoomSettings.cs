/*
 * Asset holding Zoomer's tween timing and easing; realAnimTime is zoomAnimTime minus the
 * zoomStartTweenTime that each tween skips at its start.
 */
using DG.Tweening;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Battle.Common
{
	[CreateAssetMenu(fileName = "HistoryZoomSetings", menuName = "Casual Poker/HistoryZoomSetings")]
	public class ZoomSettings : ScriptableObject
	{
		public float zoomAnimTime;

		public float zoomStartTweenTime;

		public Ease zoomEase;


		public float realAnimTime
		{
			get
			{
				return zoomAnimTime - zoomStartTweenTime;
			}
		}
	}
}
