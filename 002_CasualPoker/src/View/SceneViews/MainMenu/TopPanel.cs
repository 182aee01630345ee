/*
 * Shows dust and soft money in the main menu top panel. It animates increases with coin and
 * crystal fly effects. The last amount the player saw is kept in a shared TopPanelLastViewedMoney.
 * Money changes are compared against it only while the blackout view is visible on screen, so
 * gains made elsewhere animate on return. Each label stays on the old value while its fly
 * animation runs and refreshes when the animation completes.
 */
using NorleTia.Audio;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.View.Permanent;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.Windows.Settings;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class TopPanel : MonoBehaviour
	{
		public ResourceComponent dustMoney = default;
		public ResourceComponent softMoney = default;
		public TopPanelFlyAnim flyAnim = default;
		public OverBlackoutView overBlackoutView = default;

		private UserController _userController;
		private TopPanelLastViewedMoney _lastMoney;
		
		private void Start()
		{
			overBlackoutView.OnVisibilityChanged += OnVisibilityChanged;
			flyAnim.OnCoinsAnimComplete += OnFlyAnimComplete;
			flyAnim.OnCrystallsAnimComplete += OnFlyAnimComplete;
			
			_lastMoney = Singleton<MainViewController>.instance.lastViewedMoney;
			
			var userCtrl = Singleton<MainViewController>.instance.mainLogicController.userController;
			_userController = userCtrl;
			userCtrl.moneyController.OnMoneyUpdated += OnMoneyUpdated;
			
			flyAnim.Init(ResourceSingletonBehaviour<PermanentViewManager>.instance.hintManager);

			var real = userCtrl.moneyController.money;
			// The first time through, the current balance is seeded as already seen, so the
			// existing money does not fly in.
			if (_lastMoney.money == null)
			{
				_lastMoney.SetValue(real);
			}
			
			TryUpdateView();
			TryUpdateLastMoney();
		}

		private void OnDestroy()
		{
			if (_userController != null)
			{
				// Only the money subscription is removed here.
				_userController.moneyController.OnMoneyUpdated -= OnMoneyUpdated;
				_userController = null;
			}
		}
		
		public void ShowOnlyDust()
		{
			softMoney.gameObject.SetActive(false);
		}

		public void ShowAll()
		{
			softMoney.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Marked UsedImplicitly because no code here calls it.
		/// </summary>
		[UsedImplicitly]
		public void ShowSettings()
		{
			var mainCtrlView = Singleton<MainViewController>.instance;
			var lc = mainCtrlView.localizationController;
			var us = _userController.playerData;
			var gd = mainCtrlView.mainLogicController.gameDataController.settings;
			IUserAudioSettings userAudioSettings = AudioSystem<EChannel>.userAudioSettings;
			var sn = mainCtrlView.snManager;
			var winManager = Singleton<NorleTia.WinSystem.WinManager>.instance;
			winManager.ShowWindow(new SettingsWindowInfo(lc, us, gd, userAudioSettings, sn));
		}
		
		[UsedImplicitly]
		public void OnSoftMoneyClick()
		{
			Singleton<MainViewController>.instance.scenariosManager.ShowBankSoftCards();
		}
		
		[UsedImplicitly]
		public void OnDustMoneyClick()
		{
			ResourceSingletonBehaviour<PermanentViewManager>.instance.hintManager.ShowHint(Locale.GetText("ET_DUST_HINT"));
		}

		private void OnVisibilityChanged(bool value)
		{
			TryUpdateLastMoney();
		}
		
		private void OnFlyAnimComplete()
		{
			TryUpdateView();
		}
		
		private void OnMoneyUpdated()
		{
			TryUpdateLastMoney();
		}
		
		/// <summary>
		/// Only increases animate. For example, last soft 100 and current 250 fly +150 coins. A
		/// decrease only updates the stored value and the label.
		/// </summary>
		private void TryUpdateLastMoney()
		{
			if (!overBlackoutView.isVisibleOnScreen)
			{
				return;
			}
			
			ComplexMoneyData current = _userController.moneyController.money;
			if (_lastMoney.money.Equals(current))
			{
				return;
			}

			if (_lastMoney.money.dust < current.dust)
			{
				flyAnim.RunCrystallAnimation(current.dust - _lastMoney.money.dust);
			}

			if (_lastMoney.money.soft < current.soft)
			{
				flyAnim.RunCoinsAnimation(current.soft - _lastMoney.money.soft);
			}
			
			// Stored before TryUpdateView, so a label with no running animation shows the new
			// amount right away.
			_lastMoney.SetValue(current);
			TryUpdateView();
		}
		
		private void TryUpdateView()
		{
			// While coins are flying, the label keeps its old number. OnFlyAnimComplete calls back
			// here to show it.
			if (!flyAnim.hasActiveCoinsAnimations)
			{
				softMoney.SetData(ResourceComponent.Type.SoftMoney, _lastMoney.money.soft, true);
			}
			
			if (!flyAnim.hasActiveCrystallsAnimations)
			{
				dustMoney.SetData(ResourceComponent.Type.DustMoney, _lastMoney.money.dust, true);
			}
		}
	}
}
