/*
 * Base for icons drawn by the UISprite on the same GameObject. Visibility toggles that sprite's
 * enabled flag, and binding makes the sprite pixel perfect unless a subclass opts out.
 */
using NorleTia;
using UnityEngine;

namespace CasualPoker.View.UIIcons
{
	[RequireComponent(typeof(UISprite))]
	public abstract class UIIconAtlasBase : UIIconBase
	{
		public UISprite GetSprite()
		{
			return GetComponent<UISprite>();
		}

		public virtual bool IsNeedToMakePixelPerfect()
		{
			return true;
		}

		public override void SetIconVisible(bool value)
		{
			GetSprite().enabled = value;
		}
	}
}
