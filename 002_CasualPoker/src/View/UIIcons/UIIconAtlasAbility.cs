/*
 * Ability icon in the "ability" group. Its name follows the assigned AbilityData id, and it is
 * empty when data is null.
 */
using CasualPoker.Model.Ability;

namespace CasualPoker.View.UIIcons
{
	public class UIIconAtlasAbility : UIIconAtlasBase
	{
		private AbilityData _data;
		public AbilityData data
		{
			get{ return _data; }
			set
			{
				_data = value;
				// An empty name unregisters an active icon and keeps it from registering again.
				SetIconName((_data != null)?_data.id:string.Empty);
			}
		}

		public override string group
		{
			get{ return "ability"; }
		}
	}
}
