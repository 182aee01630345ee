/*
 * Decides whether picking a hero starts a tutorial battle or a simple one. If
 * HeroBattleActivityController already marks the hero, StartSimpleBattleEvent fires at once.
 * Otherwise a modal asks the player. Declining marks the hero, so later asks for it skip the
 * modal, and then fires the same event. Accepting fires StartTutorBattleEvent.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Modal;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class TutorBattleStartController : IDisposable
	{
		public event Action
			StartTutorBattleEvent;
		public event Action
			StartSimpleBattleEvent;

		private readonly HeroBattleActivityController _heroBattleActivityController;
		private int _lastAskHeroId;

		public TutorBattleStartController(HeroBattleActivityController hbac)
		{
			_heroBattleActivityController = hbac;
		}

		public void TryAskForTutorBattle(int heroId)
		{
			if(_heroBattleActivityController.IsHeroMarked(heroId))
			{
				StartSimpleBattleEvent.Fire();
				return;
			}
			// Stored because the modal callbacks take no arguments. A second ask before the first
			// is answered overwrites it.
			_lastAskHeroId = heroId;
			var md = new ModalData(Locale.GetText("ET_TUTORIAL_ASK_FOR_BATTLE"));
			md.AddButton(new ModalData.ButtonData( OnClickNo, Locale.GetText("ET_BATTLE_BUTTON"), ModalData.ButtonData.EButType.Info));
			md.AddButton(new ModalData.ButtonData( OnClickYes, Locale.GetText("ET_TUTOR_BUTTON"), ModalData.ButtonData.EButType.Confirm));
			PokerWinUtils.OpenInfoModalWindow(md);
		}

		public void Dispose()
		{
		}

		private void OnClickYes()
		{
			StartTutorBattleEvent.Fire();
		}
		
		private void OnClickNo()
		{
			_heroBattleActivityController.MarkHero(_lastAskHeroId);
			StartSimpleBattleEvent.Fire();
		}
	}
}
