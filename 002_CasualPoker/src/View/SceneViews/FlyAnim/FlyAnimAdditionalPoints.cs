/*
 * Holds transforms whose local positions are candidate fly-curve control points.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	public class FlyAnimAdditionalPoints : MonoBehaviour
	{
		public Transform[] points;
	}
}
