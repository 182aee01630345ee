/*
 * Icon in the "arena_buyin" group, bound like any other atlas icon.
 */
using CasualPoker.View.UIIcons;

namespace View.UIIcons
{
	public class UIIconAtlasArenaBuyin : UIIconAtlasBase
	{
		public override string group
		{
			get{ return "arena_buyin"; }
		}
	}
}
