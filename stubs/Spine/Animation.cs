// Stand-in for Spine's Animation (Spine runtime): a named clip with its duration; no timelines are kept.
namespace Spine
{
	public class Animation
	{
		public string Name { get; private set; }

		/// <summary>Length in seconds.</summary>
		public float Duration { get; set; }
	}
}
