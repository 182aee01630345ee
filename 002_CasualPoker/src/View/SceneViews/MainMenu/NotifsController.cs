/*
 * Attaches notification providers to four bottom panel buttons: capsule time to Bank, quests to
 * Quests, clan events to Clans and the reward sequence to RewardSequence. Setup runs in the first
 * Update, after which the component disables itself. ClearAll releases the base listeners and
 * every provider.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Capsules;
using CasualPoker.View.Clans.ClanCapsule;
using CasualPoker.View.GameScroll;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.MainMenu.RewardSequences;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class NotifsController : EventListenersBehaviour
	{
		private MainController _mc;

		private QuestNotif _questNotif;

		private CapsuleTimeNotif _timeNotif;

		private ClanNotif _clanNotif;

		private SequenceNotifProvider _sequenceNotif;

		protected override void InitAll(MainController mc)
		{
			// Only stores the controller; the providers are built later, in Update.
			_mc = mc;
		}

		private void Update()
		{
			try
			{
				// Both the capsule time controller and the clan capsule controller are registered
				// as listeners, and the clan notifier reads from the clan capsule one.
				CapsuleTimeController ctc = new CapsuleTimeController(Singleton<MainViewController>.instance.notifEmittersHolder, _mc.commandDispatcher);
				RegisterListener(ctc);
				_timeNotif = new CapsuleTimeNotif(ctc);
				_questNotif = new QuestNotif(_mc.userController.questController);
				ClanCapsuleEventController cec = new ClanCapsuleEventController(_mc.commandDispatcher);
				RegisterListener(cec);
				_clanNotif = new ClanNotif(_mc.clanEvents, cec);
				_sequenceNotif = new SequenceNotifProvider(_mc.userController.rewardSequence);
				BottomPanelButtonController objectWithTag = GameObjectUtils.GetObjectWithTag<BottomPanelButtonController>("BottomPanelButtonController");
				SetNotifProvider(objectWithTag, _timeNotif, "Bank");
				SetNotifProvider(objectWithTag, _questNotif, "Quests");
				SetNotifProvider(objectWithTag, _clanNotif, "Clans");
				SetNotifProvider(objectWithTag, _sequenceNotif, "RewardSequence");
			}
			finally
			{
				// Disabled in finally so setup runs only once even if a step throws; providers
				// created before the throw stay assigned and are still disposed by ClearAll.
				base.enabled = false;
			}
		}

		protected override void ClearAll()
		{
			base.ClearAll();
			// Each notifier is disposed here.
			if (_questNotif != null)
			{
				_questNotif.Dispose();
				// Each field is nulled after disposal, so a repeated ClearAll does not dispose
				// anything twice.
				_questNotif = null;
			}
			if (_timeNotif != null)
			{
				_timeNotif.Dispose();
				_timeNotif = null;
			}
			if (_clanNotif != null)
			{
				_clanNotif.Dispose();
				_clanNotif = null;
			}
			if (_sequenceNotif != null)
			{
				_sequenceNotif.Dispose();
				_sequenceNotif = null;
			}
		}

		private void SetNotifProvider(BottomPanelButtonController butController, INotifProvider np, string buttonName)
		{
			BottomPanelButton button = butController.GetButton(buttonName);
			if (button == null)
			{
				// A missing button only logs a warning; the provider is still created and is
				// disposed along with the others.
				Debug.LogWarning("[NotifsController] null button: " + buttonName);
			}
			else
			{
				button.SetNotifProvider(np);
			}
		}
	}
}
