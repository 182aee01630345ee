/*
 * Arena preview icon in the "arena_preview" group. It keeps its set size instead of becoming pixel
 * perfect on bind.
 */
namespace CasualPoker.View.UIIcons
{
	public class UIIconAtlasArenaPrevew : UIIconAtlasBase
	{
		public override string group
		{
			get{ return "arena_preview"; }
		}

		public override bool IsNeedToMakePixelPerfect()
		{
			return false;
		}
	}
}
