/*
 * Marks sprite icons that are bound through the icon group "bank_money".
 */
using CasualPoker.View.UIIcons;

namespace Assets.Scripts.View.UIIcons
{
	public class UIIconAtlasBankMoney : UIIconAtlasBase
	{
		public override string group
		{
			get{ return "bank_money"; }
		}
	}
}
