/*
 * Matches icons to binders by group and name and records each icon's current binder. Binders are
 * kept in a list per group. An icon goes to the most recently added binder in its group whose
 * namesFilter contains its name or is null. Adding or removing a binder rebinds the affected
 * icons.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.UIIcons
{
	public class UIIconManager : IUIIconManager
	{
		/// <summary>
		/// Per group, in the order added. Register scans from the end, so newer binders win.
		/// </summary>
		private Dictionary<string, List<IUIIconBinder>> _binders = new Dictionary<string, List<IUIIconBinder>>();
		/// <summary>
		/// A null value marks an icon that is registered but unbound and hidden. Unregister still
		/// removes it.
		/// </summary>
		private Dictionary<IUIIcon, IUIIconBinder> _bindings = new Dictionary<IUIIcon, IUIIconBinder>();

		private static bool Contains(string name, string[] names)
		{
			foreach (var n in names)
				if (string.CompareOrdinal(n, name) == 0)
					return true;
			return false;
		}

		private static bool IsMatch(IUIIcon icon, IUIIconBinder binder)
		{
			return binder.namesFilter == null || Contains(icon.iconName, binder.namesFilter);
		}

		public void Register(IUIIcon icon)
		{
			List<IUIIconBinder> list;
		    if (_binders.TryGetValue(icon.group, out list) && list.Count > 0)
			{
				// Example: binders A then B in one group both match. The loop sees B first and
				// binds the icon to it.
				for (var i = list.Count - 1; i >= 0; --i)
				{
					var binder = list[i];
					if (IsMatch(icon, binder))
					{
						icon.SetIconVisible(true);

						binder.Bind(icon);
						_bindings[icon] = binder;
						return;
					}
				}
			}
			Debug.LogWarningFormat("[UIIconManager] can't bind icon: {0}:{1}", icon.group, icon.iconName);
			icon.SetIconVisible(false);
			_bindings[icon] = null;
		}

		public void Unregister(IUIIcon icon)
		{
			IUIIconBinder binder;
		    if (_bindings.TryGetValue(icon, out binder))
			{
				if (binder != null)
					binder.Unbind(icon);
				_bindings.Remove(icon);
			}
		}

		public void Register(IUIIconBinder binder)
		{
			// Matches are copied out first because Unregister changes _bindings, which cannot be
			// modified while it is enumerated. The match ignores group, so icons of other groups
			// are only rebound to their previous binder.
			var list = new List<IUIIcon>();
			foreach(var kvp in _bindings)
				if (IsMatch(kvp.Key, binder))
					list.Add(kvp.Key);
			foreach (var icon in list)
				Unregister(icon);

			List<IUIIconBinder> binders;
			if (!_binders.TryGetValue(binder.group, out binders))
				_binders[binder.group] = binders = new List<IUIIconBinder>();
			binders.Add(binder);

			// Re-registering after the add lets the new binder take matching icons of its own
			// group.
			foreach (var icon in list)
				Register(icon);

		}

		public void Unregister(IUIIconBinder binder)
		{
			List<IUIIconBinder> binders;
			if (_binders.TryGetValue(binder.group, out binders))
			if (binders.Remove(binder))
			{
				var list = new List<IUIIcon>();
				// Only icons held by the removed binder move. Each one falls to the next matching
				// binder or ends up hidden with a null binding.
				foreach (var kvp in _bindings)
					if (kvp.Value == binder)
						list.Add(kvp.Key);
				foreach (var icon in list)
				{
					Unregister(icon);
					Register(icon);
				}
			}
		}
	}
}
