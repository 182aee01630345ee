/*
 * Matchmaking screen that shows the user's hero, name and arena, plays a searching animation and
 * sound while waiting, then reveals the opponent. onShow reveals the opponent at once if the info
 * already holds one; otherwise it triggers the search state and subscribes to OpponentFound. Music
 * is muted on show and restored on cancel and when state is cleared. OnClearState also drops the
 * subscription and the info. The Animator is driven by the ToSearch, OpponentFound and FromSearch
 * triggers, and the end of the opponent-found animation reports back through the info.
 */
using NorleTia.Audio;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.Model.Ability;
using CasualPoker.View.Pvp;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.Common;
using CasualPoker.View.UIIcons;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Windows.LookingForOpponent
{
    public class LookingForOpponentWindow : PokerBaseWindow
    {
        /// <summary>
        /// Duration handed to the AlphaBackAnimation used for opening and closing.
        /// </summary>
        private const float OPEN_CLOSE_ANIM_TIME = 0.35f;
        /// <summary>
        /// UNMUTE_TIME and MUTE_TIME are passed to the music channel's Unmute and Mute calls.
        /// </summary>
        private const float UNMUTE_TIME = 2.2f;
        private const float MUTE_TIME = 0.25f;
        
        [SerializeField] protected UIIconAtlasArenaPrevew _arenaIcon;
        [SerializeField] protected HeroSelectionButton _heroButtonPrefab;
        [SerializeField] protected Transform _heroButtonParent;
        [SerializeField] protected Transform _opponentHeroButtonParent;
        
        [SerializeField] protected Transform _hintParent;
        [SerializeField] protected Transform _hintPrefab;
        
        [SerializeField] protected Animator _animator;
        
        [SerializeField] protected UILabel _userName;
        [SerializeField] protected UILabel _opponentName;

        private HeroSelectionButton _heroButton;
        private HeroSelectionButton _opponentButton;
        private LookingForOpponentInfo _info;
//----------------------------------------------------------------------------------------------------------------

        public override bool isWholeScreenWindow 
        {
            get { return true; }
        }

        protected override EWindowType pokerWindowType
        {
            get { return EWindowType.LookingForOpponent; }
        }

        protected override void Init()
        {
            base.Init();
            _hintParent.AddChildSimple(_hintPrefab, true, false);
            // Both hero buttons come from the same prefab; the second one displays the opponent.
            _heroButton = _heroButtonParent.AddChildSimple(_heroButtonPrefab, true, true);
            _opponentButton = _opponentHeroButtonParent.AddChildSimple(_heroButtonPrefab, true, true);
            // Rebind resets the Animator after the children are added, so it starts from its
            // default state.
            _animator.Rebind();
        }
		
        protected override void onShow(BaseWindowInfo info)
        {
            UIGameEvents.SendLookingForopponentStart();
            _info = info as LookingForOpponentInfo;

            UserHeroData userHero = new UserHeroData(_info.heroId, false, null, null);
            _heroButton.SetData(userHero, true, null);
            
            _arenaIcon.SetIconName(_info.arena.GetPreviewId());
            CPAudioController.PlayEventOptionalLooped(EEventTag.LookingForOpponent);
            CPAudioController.musicChannel.Mute(MUTE_TIME);
            _userName.text = _info.userData.name;
            // Handles an opponent supplied before the window opened, since OpponentFound would
            // then never reach this handler.
            if (_info.opponent != null)
            {
                OnOpponentFound();
            }
            else
            {
                _animator.SetTrigger("ToSearch");
                _info.OpponentFound += OnOpponentFound;
            }
        }
        
        protected override IOpenCloseAnimation CreateOpenCloseAnimation()
        {
            return new AlphaBackAnimation(_backWidget, OPEN_CLOSE_ANIM_TIME);
        }

        public void OnClickCancel()
        {
            _info.CallCancelCallback();
            // Sounds are restored here as well as in OnClearState, so the music unmutes as soon as
            // the user cancels.
            RestoreSounds();
        }

        protected override void OnClose()
        {
            base.OnClose();
            UIGameEvents.SendLookingForopponentEnd();
            _animator.SetTrigger("FromSearch");
        }
        
        protected override void OnClearState()
        {
            base.OnClearState();
            RestoreSounds();
            if (_info != null)
            {
                // Unsubscribing keeps a later OpponentFound from calling OnOpponentFound once
                // _info is null.
                _info.OpponentFound -= OnOpponentFound;
                _info = null;
            }
        }

        private void RestoreSounds()
        {
            CPAudioController.eventOptionalChannel.Stop();
            CPAudioController.musicChannel.Unmute(UNMUTE_TIME);
        }
        
        private void OnOpponentFound()
        {
            UserHeroData userHero = new UserHeroData(_info.opponent.heroId, false, null, null);
            _opponentButton.SetData(userHero, true, null);
            
            _opponentName.text = _info.opponent.name;
            _animator.SetTrigger("OpponentFound");
            CPAudioController.PlayEvent(EEventTag.SearchFinished);
        }
        
        [UsedImplicitly]
        private void OnAnimationOpponentFoundComplete()
        {
            // The null check covers a call arriving after OnClearState has dropped _info.
            if (_info != null)
            {
                _info.CallOpponentShowComplete();
            }
        }
    }
}
