/*
 * Window shown after a battle. It plays the win or lose sequence through an Animator, fills in the
 * money and experience rewards, and hands league data to VictoryLeagueAnimation. Its Animator
 * flags say whether to show the league widget and whether the place changed. OK closes the window
 * and then runs the callback from VictoryInfo, and effect prefabs are created once during Init.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.SceneViews.Battle.Victory.LeagueRating;
using CasualPoker.View.Windows;
using JetBrains.Annotations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Victory
{
	public class VictoryWindow : PokerBaseWindow
	{
		/// <summary>
		/// These names must match the Animator's parameter names exactly.
		/// </summary>
		private const string TRIGGER_WIN = "Win";
		private const string TRIGGER_LOSE = "Lose";
		private const string TRIGGER_SHOW_OK_BUTTON = "ShowOkButton";

		private const string BOOL_IS_WIDGET_DISABLED = "isWidgetDisabled";
		private const string BOOL_IS_PLACE_HAS_CHANGED = "isPlaceHasChanged";
		
        [SerializeField]
        protected Animator _animator;
		
		[Header("Reward"), SerializeField]
		protected GameObject _allRewardView;
		
		[SerializeField]
		protected UIGrid _rewardContainer;
		
		[SerializeField]
		protected GameObject _moneyReward;
		[SerializeField]
		protected AnimCounterLabel _moneyLabel;
		
		[SerializeField]
		protected GameObject _expReward;
		[SerializeField]
		protected UILabel _expLabel;
		
		[SerializeField]
		protected VictoryLeagueAnimation _leagueAnimation;

		[SerializeField]
		protected Transform[] _fxPrefabs;

		[SerializeField]
		protected Transform _fxParent;

		[SerializeField]
		protected UIWidget _fxSortingWidget;

		private System.Action _onOk;
		
		
        protected override EWindowType pokerWindowType
		{
			get { return EWindowType.Victory; }
		}

        /// <summary>
        /// The window can only be left through the OK button.
        /// </summary>
        public override bool canBeClosedWithBackButton
        {
            get { return false; }
        }

        /// <summary>
        /// No open or close sound here; onShow plays the victory or defeat event itself.
        /// </summary>
        protected override EEventTag openSoundEvent
        {
            get { return EEventTag.Undefined; }
        }

        protected override EEventTag closeSoundEvent
        {
            get { return EEventTag.Undefined; }
        }

		protected override bool isManySoundsWindow
		{
			get { return true; }
		}


		[UsedImplicitly]
		public void OnClickOk()
		{
			// Closes first, then runs the callback and clears it, so a second click cannot run the
			// same callback until the next show.
			Close();
			_onOk.Fire();
			_onOk = null;
		}
		
		protected override void Init()
		{
		    base.Init();
			InitFxPrefabs();
		}

        protected override void onShow(BaseWindowInfo info)
        {
            // Any info type other than VictoryInfo gives null here.
            var vi = info as VictoryInfo;

            // The league controller is built on the first show only; Rebind makes the Animator
            // bind to the newly created objects.
            if (!_leagueAnimation.isInitialized)
            {
	            _leagueAnimation.Init(vi.gameData);
	            
	            _animator.Rebind();
            }
            
            // Must come before the Animator bools below, which read isNeedToAnimate and
            // isPlaceHasChanged as set by this call.
            _leagueAnimation.SetData(vi.finishBattleData.leagueData, vi.userId, vi.battleCount);
            
            CPAudioController.PlayEvent(vi.isUserWon ? EEventTag.VictoryWindow : EEventTag.DefeatWindow);
            
            _allRewardView.gameObject.SetActive(vi.hasReward);

            if (vi.hasReward)
            {
	            _moneyReward.SetActive(vi.finishBattleData.hasMoneyReward);
	            if (vi.finishBattleData.hasMoneyReward)
	            {
		            _moneyLabel.SetStartEndValues(0, vi.finishBattleData.moneySoft);
	            }
	            
	            _expReward.SetActive(vi.finishBattleData.hasExpReward);
	            if (vi.finishBattleData.hasExpReward)
	            {
		            _expLabel.text = vi.finishBattleData.exp.ToString("N0");
	            }
	            
	            // Repositioned after the money and experience entries are toggled, so the grid
	            // lays out only the visible ones.
	            _rewardContainer.Reposition();
            }
            
            _animator.SetBool(BOOL_IS_WIDGET_DISABLED, !_leagueAnimation.isNeedToAnimate);
            _animator.SetBool(BOOL_IS_PLACE_HAS_CHANGED, _leagueAnimation.isPlaceHasChanged);
            _animator.SetTrigger(vi.isUserWon ? TRIGGER_WIN : TRIGGER_LOSE);
            _onOk = vi.onOk;
        }

        [UsedImplicitly]
        private void OnAnimReadyToShowOkButton()
        {
	        // Invoked by name rather than from this code; it moves the Animator on to the state
	        // that shows the OK button.
	        _animator.SetTrigger(TRIGGER_SHOW_OK_BUTTON);
        }

		protected override IOpenCloseAnimation CreateOpenCloseAnimation()
		{
			return new WindowEmptyAnimation();
		}
		
		private void InitFxPrefabs()
		{
			foreach (var p in _fxPrefabs)
			{
				var fx = _fxParent.AddChildSimple(p);
				// Drops the "(Clone)" suffix so the instance keeps the prefab's name.
				fx.name = fx.name.Replace("(Clone)", string.Empty);
				
				var sortBehaviour = fx.GetComponent<UISortBehaviour>();
				// Effects that have a UISortBehaviour are sorted against _fxSortingWidget.
				if (sortBehaviour != null)
				{
					sortBehaviour.SetOverrideWidget(_fxSortingWidget);
				}
			}
		}
    }
}
