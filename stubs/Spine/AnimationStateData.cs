// Stand-in for Spine's AnimationStateData (Spine runtime): links an animation state to its skeleton data.
namespace Spine
{
	public class AnimationStateData
	{
		public AnimationStateData(SkeletonData skeletonData)
		{
			SkeletonData = skeletonData;
		}

		public SkeletonData SkeletonData { get; private set; }
	}
}
