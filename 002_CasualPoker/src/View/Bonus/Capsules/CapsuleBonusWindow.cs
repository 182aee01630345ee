/*
 * Plays the capsule opening as a queue of commands. onShow queues the window and capsule intro;
 * once the event is known, SetEvent appends one show step per bonus, the server confirmation, the
 * capsule hide, an optional prize list with a close button, a wait for the request to finish, and
 * the close. The info may arrive without its event, in which case the rest of the queue is built
 * when OnEventSet fires. Animator triggers and the block-hide flag coordinate the ability-card
 * text with dust animations.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Model.Res;
using CasualPoker.View.Windows;
using DG.Tweening;
using UnityEngine;
using JetBrains.Annotations;
using CasualPoker.Model.Capsules;
using CasualPoker.View.Common;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.Capsules.Wnd;
using CapsuleOpenCommands = CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands;
using CasualPoker.View.Command;
using CasualPoker.Model.Events;

namespace CasualPoker.View.Bonus.Capsules
{
    /// <summary>
    /// View для окошка с открытием одного капсула
    /// </summary>
    public class CapsuleBonusWindow : PokerBaseWindow
    {
        private const string SHOW_SINGLE_PRIZE_TRIGGER = "Show"; // trigger in Animator
        private const string SHOW_ABILITY_PRIZE_TRIGGER = "ShowAbility"; // trigger in Animator
        private const string HIDE_ABILITY_DESC_TRIGGER = "HideAbilityDesc"; // trigger in Animator
        private const string BLOCK_HIDE_ANIM_BOOL       = "BlockHideAnim"; // bool in Animator

        /// <summary>
        /// These events are raised only through the public OnOpenHandler and OnSingleBonusShown.
        /// </summary>
        public event Action OnOpenAnimationFinished;
        public event Action OnShowSingleBonusAnimationFinished;

        [SerializeField]
        protected Animator animator;

        [SerializeField]
        protected UIGrid bonusesGrid;

        [SerializeField]
        protected GameObject capsuleParent; // Контэйнер для представлений капсула

        [SerializeField]
        protected SingleBonusView singleBonusView; // Представление бонуса (в случае нескольких бонусов прописывается для каждого в отдельности)

        [SerializeField]
        protected CapsuleResourceView resourceViewPrefab; // Префаб схожий с представлением бонуса, но используется для списка приза (показывается в конце открытия капсула)

        [SerializeField]
        protected CapsuleLinkedView[] capsuleLinks;

        [Header("Ability Card")]
        [SerializeField]
        protected UILabel               abilityName;
        [SerializeField]
        protected UILabel               abilityRarity;
        
        private CapsuleBonusInfo                    _info;

        private CapsuleRewardWindowView             _capsuleViewInstance; // Инстанцированная капсула
        private CommandsQueueController             _commandsQueueController;
        /// <summary>
        /// Set only when more than one bonus is shown; CloseButtonTapHandler does nothing while it
        /// is null.
        /// </summary>
        private CapsuleOpenCommands.WaitForCloseClick _closeClickCommand;
        
        public override bool isWholeScreenWindow { get { return true; } }
        public override bool canBeClosedWithBackButton { get { return false; } }
        protected override EWindowType pokerWindowType { get { return EWindowType.CapsuleBonus; } }
        
        protected override bool isManySoundsWindow { get { return true; } }

        public void OnOpenHandler()
        {
            if (OnOpenAnimationFinished != null)
            {
                OnOpenAnimationFinished ();
            }
        }

        public void OnSingleBonusShown ()
        {
            if (OnShowSingleBonusAnimationFinished != null)
            {
                OnShowSingleBonusAnimationFinished ();
            }
        }

        protected override void onShow (BaseWindowInfo info)
        {
            _info               = info as CapsuleBonusInfo;
            // Passes OnDustAnimationStart so that dust playback on the single bonus view can hide
            // the ability description.
            singleBonusView.TryInit (OnDustAnimationStart);

            // A new queue is made for each showing, with the window-open command added ahead of
            // the capsule show command.
            _commandsQueueController = new CommandsQueueController ();
            _commandsQueueController.AddCommand(new CapsuleOpenCommands.OpenCapsuleWindowCommand(animator, this));
            CreateAndShowCapsule ();

            // A prediction info has no event yet, so the remaining commands are queued only once
            // the event is set.
            if (_info.eventData != null)
            {
                SetEvent (_info.eventData);
            } else
            {
                _info.OnEventSet += OnEventSet;
            }
        }

        protected override void OnClearState ()
        {
            _info.CallWindowShowComplete ();
            ResetAll ();
        }
        
        private void OnEventSet ()
        {
            SetEvent (_info.eventData);
        }

        private void CreateAndShowCapsule ()
        {
            // The capsule prefab is chosen by capsule type and starts inactive; showing it is left
            // to the queued ShowCapsuleCommand.
            _capsuleViewInstance = GameObjectUtils.AddChildSimple<CapsuleRewardWindowView>(capsGridTransform : capsuleParent.transform,
                prefab : GetCapsulePrefab (_info.capsuleType),
                isFix : true,
                instantiateStayWorld : true);

            _capsuleViewInstance.gameObject.SetActive(false);
            _commandsQueueController.AddCommand(new CapsuleOpenCommands.ShowCapsuleCommand(_capsuleViewInstance));
        }

        private void SetEvent(CapsuleBonusEvent bonusEvent)
        {
            for (int i = 0; i < bonusEvent.bonuses.Length; i++)
            {
                // On the first bonus only: the capsule is told that resources arrived, its taps
                // are routed to Tap, and pause mode is queued after a one-frame delay with
                // ArtificialCapsulteTap as its callback.
                if (i == 0)
                {
                    _capsuleViewInstance.OnReceiveResources();
                    _capsuleViewInstance.OnTap += Tap;
                    _commandsQueueController.AddCommand(new OneFrameDelayCommand());
                    _commandsQueueController.AddCommand(new CapsuleOpenCommands.PauseModeEnableCommand(_commandsQueueController, ArtificialCapsulteTap));
                }
                // One ShowSingleBonusCommand is queued per bonus, each given the whole array and
                // its own index.
                _commandsQueueController.AddCommand(new CapsuleOpenCommands.ShowSingleBonusCommand(this, singleBonusView, bonusEvent.bonuses, i, _info.gameData, _info.userController));
            }
            _commandsQueueController.AddCommand(new CapsuleOpenCommands.PauseModeDisableCommand(_commandsQueueController));
            // Confirmation is queued after every bonus has been shown and pause mode has ended;
            // the command receives the info, whose CallReadyToSendEvent leads to the capsule
            // controller.
            _commandsQueueController.AddCommand(new CapsuleOpenCommands.SendEventToServerCommand(_info));
            _commandsQueueController.AddCommand(new CapsuleOpenCommands.HideCapsuleCommand(singleBonusView, animator, _capsuleViewInstance, bonusEvent.bonuses));

            // кнопка закрыть не может быть единственной
            bool hasDust = bonusEvent.bonuses.Length > 1;
            // Example: three bonuses queue the prize list, a wait for the close button and
            // CloseCapsuleWindowCommand; a single bonus skips the list and the wait, and ends with
            // DirectCloseWindowCommand.
            singleBonusView.SetCounterVisibility(hasDust);
            if (hasDust)
            {
                _commandsQueueController.AddCommand(new CapsuleOpenCommands.ShowAllBonusesCommand(animator, bonusesGrid,
                                                        resourceViewPrefab, bonusEvent.bonuses, _info.gameData, _info.userController));
                _closeClickCommand = new CapsuleOpenCommands.WaitForCloseClick();
                _commandsQueueController.AddCommand(_closeClickCommand);
            }

            // Both branches wait for the server request to finish before closing.
            _commandsQueueController.AddCommand(new CapsuleOpenCommands.WaitForEventRequestComplete(_info));
            
            if (hasDust)
            {
                _commandsQueueController.AddCommand(new CapsuleOpenCommands.CloseCapsuleWindowCommand(animator, bonusesGrid));
            } else
            {
                _commandsQueueController.AddCommand(new CapsuleOpenCommands.DirectCloseWindowCommand(this));
            }
        }

        public void Tap()
        {
            // Capsule taps are forwarded to the queue's pause-mode execution.
            _commandsQueueController.ExecuteInPauseMode();
        }

        public void ShowAbilityData (string abName, string rarity)
        {
            abilityName.text    = abName;
            abilityRarity.text  = rarity;

            animator.SetTrigger(SHOW_ABILITY_PRIZE_TRIGGER);
            // Clearing BlockHideAnim undoes the block set by OnDustAnimationStart, so each new
            // prize starts unblocked.
            animator.SetBool(BLOCK_HIDE_ANIM_BOOL, false);
        }

        public void RunShowSinglePrizeAnimation()
        {
            animator.SetTrigger(SHOW_SINGLE_PRIZE_TRIGGER);
            animator.SetBool(BLOCK_HIDE_ANIM_BOOL, false);
        }

        private void OnDustAnimationStart ()
        {
            animator.SetTrigger (HIDE_ABILITY_DESC_TRIGGER);
            // Blocks the hide animation while dust plays, until the next prize show clears the
            // flag.
            animator.SetBool(BLOCK_HIDE_ANIM_BOOL, true);
        }

        #region Show Capsule's Prizes

        /// <summary>
        /// UsedImplicitly marks this method as invoked without a code reference; with a single
        /// bonus no close-click command exists, so the tap is ignored.
        /// </summary>
        [UsedImplicitly]
        public void CloseButtonTapHandler()
        {
            if (_closeClickCommand != null)
            {
                _closeClickCommand.OnUserCloseClick();
            }
        }

        private void ArtificialCapsulteTap ()
        {
            // Passed to PauseModeEnableCommand so the queue can simulate a tap on the capsule.
            _capsuleViewInstance.TapHandler();
        }

        private void ResetAll()
        {
            // Runs only while an info is held, so a second clear does nothing; it resets the queue
            // and drops the event subscription, the capsule instance and the prize list children.
            if (_info != null)
            {
                _closeClickCommand      = null;
                _commandsQueueController.Reset();
                _info.OnEventSet        -= OnEventSet;
                _info                   = null;
                if (_capsuleViewInstance != null)
                {
                    GameObject.Destroy(_capsuleViewInstance.gameObject);
                    _capsuleViewInstance = null;
                }
                GameObjectUtils.ClearChildren(bonusesGrid.gameObject);
            }
        }

        private CapsuleRewardWindowView GetCapsulePrefab (CapsuleType type)
        {
            // Picks the link whose name equals the capsule view name. An unknown type logs an
            // error and falls back to the first link, so capsuleLinks needs at least one entry.
            string viewName = ViewConstants.GetCapsuleViewName (type);
            foreach (CapsuleLinkedView cl in capsuleLinks)
            {
                if (cl.name == viewName)
                {
                    return cl.view;
                }
            }
            Debug.LogError("[CapsuleBonusWindow] Unknown capsule type " + type.type);
            return capsuleLinks[0].view;
        }

        [Serializable]
        public class CapsuleLinkedView
        {
            public string name;
            public CapsuleRewardWindowView view;
        }

        #endregion

    }
}
