/*
 * Static hub of UI events that lets views notify each other without holding references to each
 * other. Each Send method raises its matching event for the subscribers attached at that moment.
 * The events cover ability dust animations, battle button clicks, bottom panel buttons being set
 * up and destroyed, friend status refresh, battle hints, and the start and end of the opponent
 * search. Because the events are static, a subscription lasts until it is removed explicitly.
 */
using System;
using CasualPoker.Model.Battle;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.GameScroll;

namespace CasualPoker.View.SceneViews.Base
{
	public static class UIGameEvents
	{
		public static event Action<RewardAbilityCardView> OnAbilityDustAnimationStart;
		public static void SendAbilityDustAnimationStart(RewardAbilityCardView racv)
		{
			OnAbilityDustAnimationStart.Fire(racv);
		}
		
		public static event Action<RewardAbilityCardView> OnAbilityDustAnimationEnd;
		public static void SendAbilityDustAnimationEnd(RewardAbilityCardView racv)
		{
			OnAbilityDustAnimationEnd.Fire(racv);
		}


		public static event Action OnBattleButtonClick;
		public static void SendBattleButtonClick()
		{
			OnBattleButtonClick.Fire();
		}



		/// <summary>
		/// Init and Destroy come as a pair, so subscribers can keep track of which bottom panel
		/// buttons currently exist.
		/// </summary>
		public static event Action<BottomPanelButtonController> OnBottomButtonInit;
		public static void SendBottomButtonInit(BottomPanelButtonController bpbc)
		{
			OnBottomButtonInit.Fire(bpbc);
		}

		public static event Action<BottomPanelButtonController> OnBottomButtonDestroy;
		public static void SendBottomButtonDestroy(BottomPanelButtonController bpbc)
		{
			OnBottomButtonDestroy.Fire(bpbc);
		}

		public static event Action NeedToUpdateFriendsStatus;
		public static void SendNeedToUpdateFriendsStatus()
		{
			NeedToUpdateFriendsStatus.Fire();
		}

		public static event Action<BattleHint> NeedToShowBattleHint;
		public static void SendNeedToShowBattleHint(BattleHint bh)
		{
			NeedToShowBattleHint.Fire(bh);
		}

		public static event Action LookingForOpponentStart;
		public static void SendLookingForopponentStart()
		{
			LookingForOpponentStart.Fire();
		}

		public static event Action LookingForOpponentEnd;
		public static void SendLookingForopponentEnd()
		{
			LookingForOpponentEnd.Fire();
		}
	}
}
