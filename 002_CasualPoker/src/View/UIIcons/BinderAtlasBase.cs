/*
 * Binds atlas icons of one group to the UIAtlas that holds their sprite. The constructor maps
 * every sprite name in the given atlases to its atlas and exposes those names as namesFilter.
 * UIIconManager therefore only hands this binder icons whose name exists in one of these atlases.
 */
using System.Collections.Generic;
using System.Linq;

namespace CasualPoker.View.UIIcons
{
	public class BinderAtlasBase : IUIIconBinder
	{
		public string group { get; private set; }
		public string[] namesFilter { get; private set; }

		protected IDictionary<string, UIAtlas> iconAtlases { get; private set; }

		public BinderAtlasBase(string group, UIAtlas[] atlases)
		{
			this.group = group;
			
			SetAtlases(atlases);
		}

		public void Bind(IUIIcon icon)
		{
			// Expects a UIIconAtlasBase. Any other IUIIcon becomes null through the cast, and
			// OnBind then fails on it.
			OnBind(icon as UIIconAtlasBase);
		}

		public void Unbind(IUIIcon icon)
		{
			OnUnbind(icon as UIIconAtlasBase);
		}

		protected virtual void OnBind(UIIconAtlasBase icon)
		{
			BindAtlas(icon);

			var sprite = icon.GetSprite();
			sprite.spriteName = icon.iconName;
			// Resizes the sprite to its atlas image unless the icon opts out, as arena preview
			// icons do.
			if (icon.IsNeedToMakePixelPerfect())
				sprite.MakePixelPerfect();
		}

		protected virtual void OnUnbind(UIIconAtlasBase icon)
		{
		}

		protected void BindAtlas(UIIconAtlasBase icon)
		{
			var sprite = icon.GetSprite();
			sprite.spriteName = icon.iconName;
			// Indexer lookup throws KeyNotFoundException for an unknown name. The manager's name
			// filter keeps that from happening on its path.
			sprite.atlas = iconAtlases[icon.iconName];
		}

		private void SetAtlases(UIAtlas[] atlases)
		{
			var result = new Dictionary<string, UIAtlas>();
			foreach (var atlas in atlases)
				foreach (var sp in atlas.spriteList)
					result.Add(sp.name, atlas);

			iconAtlases = result;
			namesFilter = result.Keys.ToArray();
		}
	}
}
