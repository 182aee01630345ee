/*
 * Counts the new abilities of a single hero, looked up by id in the user's hero data, as this
 * provider's notification badge.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Heroes.Notif;

namespace CasualPoker.View.SceneViews.Heroes
{
	public class SingleHeroAbilitiesNotif : BaseAbilityNotifProvider
	{
		private readonly int _heroId;
		
		public SingleHeroAbilitiesNotif(UserController userController, IGameDataController dataController, int heroId) : base(userController, dataController)
		{
			_heroId = heroId;
			// The first count runs here because _heroId is assigned only after the base
			// constructor.
			UpdateState();
		}

		/// <summary>
		/// Marking as viewed does nothing for this provider; the count drops only through the
		/// viewed-cards store.
		/// </summary>
		public override void TryMarkAsViewed()
		{
		}

		protected override int CheckNewAbilitiesInternal()
		{
			return CheckHeroNewAbilities(_userController.user.GetHeroData(_heroId));
		}
	}
}
