/*
 * Renders a clan battle event as a scroll item. The author's side and the user's side each get a
 * hero view and name labels, and the item switches between request, in-progress and completed
 * layouts. An Animator holds the visual state: each data update picks a trigger from the event
 * type and sets a bool that decides whether the change is animated. The bool is true only when the
 * same event is refreshed in place, so a recycled view or a re-enabled object jumps straight to
 * its state.
 */
using JetBrains.Annotations;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans.Events;
using UnityEngine;
using NorleTia;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSBattleItem : CSItem
    {
        private const string WITH_ANIMATION_BOOL = "WithAnimation";
        /// <summary>
        /// These are all the triggers SetTrigger knows; a trigger missing here is never set, and
        /// the others are reset so only the chosen one stays pending.
        /// </summary>
        private static readonly string[] ALL_TRIGGERS= { "WaitOpponent", "BattleInProgress", "BattleResult" };

        private const string WAIT_TRIGGER = "WaitOpponent";
        private const string BATTLE_IN_PROGRESS_TRIGGER = "BattleInProgress";
        private const string BATTLE_COMPLETE_TRIGGER = "BattleResult";
        
        [SerializeField] protected CSBattleHero _heroPrefab;
        [SerializeField] protected Transform _firstHeroParent;
        [SerializeField] protected Transform _secondUserHeroParent;
        
        [SerializeField] protected UILabel[] _firstUserNameLabels;
        [SerializeField] protected UILabel[] _secondUserNameLabels;
        
        // общие
        [SerializeField] protected GameObject _ownRequestPart;
        [SerializeField] protected GameObject _otherRequestPart;

        [SerializeField] protected UILabel _battleTimeLabel;
        [SerializeField] protected UILabel _scoreLabel;

        [SerializeField] protected Animator _animator;
        [SerializeField] protected UIWidget _battleResultFirstView;
        [SerializeField] protected UIWidget _batttleResultSecondView;
        /// <summary>
        /// Alpha applied to the result view of a player who did not win; the winner's view stays at
        /// 1.
        /// </summary>
        [SerializeField] protected float _battleResultViewLoseAlpha;

        private CSBattleHero _firstHero;
        private CSBattleHero _secondHero;

        private bool _transitionWithAnimation;
        
        /// <summary>
        /// Creates both hero views once; CSItem.Init calls this before any data arrives.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            _firstHero = GameObjectUtils.AddChildSimple(_firstHeroParent, _heroPrefab, true, false);
            _firstHero.Init();
            
            _secondHero = GameObjectUtils.AddChildSimple(_secondUserHeroParent, _heroPrefab, true, false);
            _secondHero.Init();
        }

        protected override void OnBeforeSetNewData(ClanEvent newEvent)
        {
            // eventData still holds the previous event here, because CSItem.SetData stores the new
            // one afterwards; the same id means the shown event is being updated, and that change
            // is animated.
            _transitionWithAnimation = eventData != null && eventData.id == newEvent.id;
            
            base.OnBeforeSetNewData(newEvent);
        }

        protected override void UpdateView(ClanEvent data)
        {
            base.UpdateView(data);

            // The author is drawn on the second side and the user on the first; the profile button
            // handler below follows the same mapping.
            if (data.isAuthorValid)
            {
                foreach (UILabel nameLabel in _secondUserNameLabels)
                {
                    nameLabel.text = data.author.name;
                }

                _secondHero.ShowPlayer(data.author);
            }

            if (data.isUserValid)
            {
                foreach (UILabel nameLabel in _firstUserNameLabels)
                {
                    nameLabel.text = data.user.name;
                }

                _firstHero.ShowPlayer(data.user);
            }

            _ownRequestPart.SetActive(data.type == ClanEventType.battle_request_own);
            _otherRequestPart.SetActive(data.type == ClanEventType.battle_request);

            if (data.type == ClanEventType.battle_complete)
            {
                _battleTimeLabel.text = LocalizationHelper.GetFormatTime(data.battle_time, true, 2);
                // The score lists the user's total wins first and the author's second; a missing
                // result counts as 0.
                _scoreLabel.text = LocalizationHelper.GetScoreStr(GetTotalWins(data.user), GetTotalWins(data.author));

                _battleResultFirstView.alpha = IsWinner(data.user) ? 1f : _battleResultViewLoseAlpha;
                _batttleResultSecondView.alpha = IsWinner(data.author) ? 1f : _battleResultViewLoseAlpha;
            }
            
            // eventData equals data at this point, since CSItem.SetData assigns it before calling
            // UpdateView.
            SetAnimatorState(eventData);
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            // SetAnimatorState skips inactive objects, so the state is reapplied here on enable,
            // without the transition animation.
            _transitionWithAnimation = false;
            if (eventData != null)
            {
                SetAnimatorState(eventData);
            }
        }

        private void SetAnimatorState(ClanEvent data)
        {
            if (!gameObject.activeSelf || !gameObject.activeInHierarchy)
            {
                return;
            }
            
            _animator.SetBool(WITH_ANIMATION_BOOL, _transitionWithAnimation);

            // Both request types, own and other's, share the waiting state; any other type is only
            // logged.
            switch (data.type)
            {
                case ClanEventType.battle_request:
                case ClanEventType.battle_request_own:
                    SetTrigger(WAIT_TRIGGER);
                    break;
                
                case ClanEventType.battle:
                    SetTrigger(BATTLE_IN_PROGRESS_TRIGGER);
                    break;
                
                case ClanEventType.battle_complete:
                    SetTrigger(BATTLE_COMPLETE_TRIGGER);
                    break;
                
                default:
                    Log.Error("[CSBattleItem] unexpected state: " + data.type);
                    break;
            }
        }
        
        private void SetTrigger(string trigger)
        {
            // Resetting the other triggers stops a trigger queued by an earlier update from firing
            // after the new one.
            foreach (string t in ALL_TRIGGERS)
            {
                if (t == trigger)
                {
                    _animator.SetTrigger(t);    
                }
                else
                {
                    _animator.ResetTrigger(t);
                }
            }
        }
        
        #region Event Handler

        /// <summary>
        /// The second side shows the author, so this opens the author's profile.
        /// </summary>
        public void OnClickViewSecondProfile()
        {
            itemParams.itemEvents.SendViewAuthorProfile(this);
        }
        
        public void OnClickAcceptRequest()
        {
            itemParams.itemEvents.SendBattleRequestAccept(this);
        }

        #endregion
        
        /// <summary>
        /// A missing player or result is logged and treated as a loss, which gives the lose alpha.
        /// </summary>
        private static bool IsWinner(ClanEvent.Player p)
        {
            if (p == null || p.battleResult == null)
            {
                Log.Error("[CSBattleItem] invalid player data");
                return false;
            }
            
            return p.battleResult.winner;
        }
        
        private static int GetTotalWins(ClanEvent.Player p)
        {
            if (p == null || p.battleResult == null)
            {
                Log.Error("[CSBattleItem] invalid player data");
                return 0;
            }
            
            return p.battleResult.total_wins;
        }
    }
}
