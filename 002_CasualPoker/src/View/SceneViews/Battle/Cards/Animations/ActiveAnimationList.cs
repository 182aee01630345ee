/*
 * Tracks one end time for each handler object and returns the latest end time still after a cut
 * time. Marks are sorted latest-first only when needed, so expired marks can be removed from the
 * end of the list.
 */
using System.Collections.Generic;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	public class ActiveAnimationList
	{
		private List<TimeMark> _activeAnimations;

		private bool _isSorted;

		public ActiveAnimationList ()
		{
			_activeAnimations = new List<TimeMark> ();
		}

		/// <summary>
		/// Handlers are matched by reference, and an existing mark is replaced rather than kept at
		/// its maximum: setting 5 and then 3 leaves 3. TimeMark is a struct, so the changed copy
		/// must be written back.
		/// </summary>
		public void SetMark (object h, float time)
		{
			_isSorted = false;
			for (int i = 0; i < _activeAnimations.Count; i++)
			{
				if (_activeAnimations[i].handler == h)
				{
					TimeMark mark = _activeAnimations[i];
					mark.timeMark = time;
					_activeAnimations[i] = mark;
					return;
				}
			}
			TimeMark newMark = new TimeMark ();
			newMark.handler = h;
			newMark.timeMark = time;
			_activeAnimations.Add (newMark);
		}

		/// <summary>
		/// Example: marks 7, 4 and 2 with cut 3 remove 2 and return 7. A mark equal to the cut is
		/// removed too. If none are left, the cut time is returned.
		/// </summary>
		public float GetMaxTime (float cutTime)
		{
			DeleteAllLessThan (cutTime);
			if (_activeAnimations.Count > 0)
			{
				return _activeAnimations[0].timeMark;
			}
			return cutTime;
		}

		public void FlushAll ()
		{
			_activeAnimations.Clear ();
			_isSorted = true;
		}

		private void DeleteAllLessThan (float time)
		{
			Sort ();
			for (int i = _activeAnimations.Count - 1; i >= 0; i--)
			{
				if (_activeAnimations[i].timeMark > time)
					return;
				_activeAnimations.RemoveAt (i);
			}
		}

		private void Sort ()
		{
			if (_isSorted)
				return;
			_activeAnimations.Sort (CompareMarks);
			_isSorted = true;
		}

		private static int CompareMarks (TimeMark one, TimeMark two)
		{
			return two.timeMark.CompareTo (one.timeMark);
		}

		private struct TimeMark
		{
			public object handler;
			public float timeMark;
		}
	}
}
