/*
 * A shared do-nothing effect used when an effect prefab is unassigned, so callers need no null
 * checks.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	public class MockFlyAnimScale : IFlyAnimScale
	{
		private MockFlyAnimScale(){}
		public void Run(Transform t){}

		public void Terminate(){}

		public static readonly MockFlyAnimScale NULL_ANIM = new MockFlyAnimScale();
	}
}
