// Stand-in for Spine's SkeletonData (Spine runtime): the animations of a skeleton; no bones or attachments.
namespace Spine
{
	public class SkeletonData
	{
		public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

		/// <summary>The animation named animationName (exact spelling); null when absent.</summary>
		public Animation FindAnimation(string animationName)
		{
			foreach (Animation a in Animations.Items)
			{
				if (a.Name == animationName) return a;
			}
			return null;
		}
	}
}
