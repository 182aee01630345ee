using UnityEngine;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	/// <summary>
	/// Effect played where a fly animation starts or ends.
	/// </summary>
	public interface IFlyAnimScale
	{
		/// <summary>
		/// Plays the effect at the given transform.
		/// </summary>
		void Run(Transform t);

		/// <summary>
		/// Stops the effect at once.
		/// </summary>
		void Terminate();
	}
}
