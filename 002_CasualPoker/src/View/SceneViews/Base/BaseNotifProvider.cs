/*
 * Counts notification ids that have not been viewed yet. Subclasses add ids with TryAddActive and
 * then call CheckCountChanged, which raises OnCountChanged only when the count differs from the
 * last reported one. TryMarkAsViewed moves every active id into the viewed set, so those ids are
 * not counted again.
 */
using System;
using System.Collections.Generic;

namespace CasualPoker.View.SceneViews.Base
{
	public class BaseNotifProvider : INotifProvider
	{
		public event Action OnCountChanged;

		private HashSet<string> _viewed;
		private HashSet<string> _active;

		private int _lastNotifCountCall;
		private bool _isBlocked;

		public int notifCount
		{
			get
			{
				return _active.Count;
			}
		}

		public bool urgent
		{
			get { return true; }
		}

		public BaseNotifProvider()
		{
			_viewed = new HashSet<string>();
			_active = new HashSet<string>();
		}

		public void TryMarkAsViewed()
		{
			foreach(var active in _active)
			{
				_viewed.Add(active);
			}
			_active.Clear();
			CheckCountChanged();
		}

		// Block notification counter update while in some screen.
		public void Block()
		{
			_isBlocked = true;
		}

		public void Unblock()
		{
			_isBlocked = false;
		}

		protected void ResetActive()
		{
			_active.Clear();
		}

		protected void TryAddActive(string id)
		{
			// While blocked, new ids are marked as viewed at once, so they are not counted even
			// after Unblock.
			if(_isBlocked)
			{
				_viewed.Add(id);
			}
            else if(!_viewed.Contains(id))
            {
                _active.Add(id);
            }
		}

		protected void CheckCountChanged()
		{
			// While blocked, nothing is reported and the cached count is kept, so the next
			// unblocked check compares against that old value.
			if(_lastNotifCountCall != notifCount && !_isBlocked)
			{
				_lastNotifCountCall = notifCount;
				OnCountChanged.Fire();
			}
		}
	}
}
