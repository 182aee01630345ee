// Stand-in for Spine's AnimationState (Spine runtime): plays animations on tracks over time and fires Complete when one reaches its end; no bones are posed.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		/// <summary>Fires each time an entry reaches the end of its animation (every loop for a looped one).</summary>
		public event TrackEntryDelegate Complete;

		private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

		public AnimationState(AnimationStateData data)
		{
			Data = data;
		}

		public AnimationStateData Data { get; private set; }

		/// <summary>Replaces whatever plays on the track with the named animation, from its start.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = Data.SkeletonData.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
			while (_tracks.Count <= trackIndex) _tracks.Add(null);
			var entry = new TrackEntry(trackIndex, animation, loop);
			_tracks[trackIndex] = entry;
			return entry;
		}

		/// <summary>
		/// Advances every track by delta seconds. An entry completes when its time passes the
		/// animation's duration (again at each further duration when looped); an animation without
		/// a duration completes on its first update.
		/// </summary>
		public void Update(float delta)
		{
			for (int i = 0; i < _tracks.Count; i++)
			{
				TrackEntry entry = _tracks[i];
				if (entry == null) continue;
				entry.TrackTime += delta;
				float duration = entry.Animation.Duration;
				if (!entry.Loop && entry.completions > 0) continue;
				int reached = duration > 0f ? (int)(entry.TrackTime / duration) : entry.completions + 1;
				if (!entry.Loop && reached > 1) reached = 1;
				while (entry.completions < reached && _tracks[i] == entry)
				{
					entry.completions++;
					if (Complete != null) Complete(entry);
				}
			}
		}
	}
}
