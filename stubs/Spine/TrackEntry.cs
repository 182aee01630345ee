// Stand-in for Spine's TrackEntry (Spine runtime): one animation playing on a track of an AnimationState.
namespace Spine
{
	public class TrackEntry
	{
		internal TrackEntry(int trackIndex, Animation animation, bool loop)
		{
			TrackIndex = trackIndex;
			Animation = animation;
			Loop = loop;
		}

		public int TrackIndex { get; private set; }
		public Animation Animation { get; private set; }
		public bool Loop { get; set; }

		/// <summary>Seconds played so far.</summary>
		public float TrackTime { get; internal set; }

		/// <summary>Times the animation has reached its end (each loop counts).</summary>
		internal int completions;
	}
}
