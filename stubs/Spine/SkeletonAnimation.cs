// Stand-in for Spine's SkeletonAnimation (Spine.Unity): a component that advances its AnimationState each frame on the engine's time; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		private AnimationState _state;

		/// <summary>Made on first use over empty skeleton data (no skeleton asset is loaded); add animations to its SkeletonData.</summary>
		public AnimationState state
		{
			get
			{
				if (_state == null) _state = new AnimationState(new AnimationStateData(new SkeletonData()));
				return _state;
			}
		}

		private void Update()
		{
			state.Update(Time.deltaTime);
		}
	}
}
