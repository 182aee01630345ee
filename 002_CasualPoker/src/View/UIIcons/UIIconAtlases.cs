/*
 * Asset that lists named groups of atlases. GetBinders is lazy and creates a new BinderAtlasBase
 * for each group every time it is enumerated. Enumerating it twice therefore gives distinct binder
 * objects for the same groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.UIIcons
{
	[CreateAssetMenu(fileName = "UIIconAtlases", menuName = "Casual Poker/UIIconAtlases")]
	public class UIIconAtlases : ScriptableObject
	{
		[Serializable]
		public class GroupDesc
		{
			public string name;
			public UIAtlas[] atlases;
		}

		[SerializeField] protected GroupDesc[] _groups;

		/// <summary>
		/// Returns the serialized array itself, so callers see the live data.
		/// </summary>
		public IEnumerable<GroupDesc> GetGroups() { return _groups; }
		public IEnumerable<IUIIconBinder> GetBinders()
		{
			foreach (var g in _groups)
				yield return new BinderAtlasBase(g.name, g.atlases);
		}
	}
}
