/*
 * Shows one hero avatar that can be selected. The selected state lives only in whether
 * selectedPart is active, and an Animator plays the selecting or deselecting transition. A click
 * passes the hero id to the callback given in SetData. A notification circle is created the first
 * time it is needed and reused after that. SetData must run before heroId, OnClick or the
 * notification setup are used.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Heroes;
using CasualPoker.View.SceneViews.Heroes.Notif;
using JetBrains.Annotations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Pvp
{
    public class HeroSelectionButton : MonoBehaviour
    {
        private const string SELECTED_STATE = "Selected";
        private const string SELECTING_TRIGGER = "Selecting";
        private const string DESELECTING_TRIGGER = "Deselecting";

        [SerializeField]
        protected UISprite heroIcon;
        [SerializeField]
        protected Transform notifParent;
        [SerializeField]
        protected NotifCircle notifCircle;
        [SerializeField]
        protected GameObject selectedPart;
        [SerializeField]
        protected Animator selectionAnimation;
        [SerializeField]
        protected GameObject expBonus;
        
        private UserHeroData _data;
        private NotifCircle _notifCircle;
        private Action<int> _onClickCallback;

        public int heroId => _data.heroId;
        /// <summary>
        /// This flag is the only record of selection, so OnEnable and SetSelection both read it
        /// from the GameObject state.
        /// </summary>
        public bool isHeroSelected => selectedPart.activeSelf;

        private void OnEnable()
        {
            // Triggers are skipped while the object is inactive, so enabling it replays the
            // transition that matches the current flag.
            SetSelection(isHeroSelected);
        }

        public void SetDataSimple(int hid)
        {
            // This builds a display-only button with no exp bonus flags and no click callback.
            var userHeroData = new UserHeroData(hid, false, null, null);
            SetData(userHeroData, false, null);
        }

        public void SetData(UserHeroData data, bool isSelected, Action<int> clickCallback)
        {
            _data = data;
            expBonus.SetActive(data.isGetExpNextBattle);
            heroIcon.SetSprite(ViewConstants.GetMenuAvatarNameForHero(_data.heroId));
            _onClickCallback = clickCallback;
            heroIcon.color = Color.white;
            
            SetSelection(isSelected);
        }

        public void EnableNewAndUpdateNotif(UserController uc, IGameDataController gdc)
        {
            // The circle is instantiated once. Later calls only swap its provider for a new one
            // built for the current hero.
            if (_notifCircle == null)
            {
                _notifCircle = GameObjectUtils.AddChildSimple(notifParent, notifCircle);
            }

            var value = new SingleHeroAbilitiesNotif(uc, gdc, heroId);
            _notifCircle.SetNotifProvider(value);
        }

        [UsedImplicitly]
        public void OnClick()
        {
            _onClickCallback.Fire(_data.heroId);
        }

        public void Select()
        {
            if (!isHeroSelected)
            {
                SetSelection(true);
            }
        }

        public void ResetSelection()
        {
            if (isHeroSelected)
            {
                SetSelection(false);
            }
        }

        private void SetSelection(bool value)
        {
            CheckAnimationInit();

            selectedPart.SetActive(value);

            // The part is toggled first, so an inactive button still ends up in the right state.
            // When selecting while Selecting or Selected is already playing, no trigger is set, so
            // the animation is not restarted.
            if (!gameObject.activeInHierarchy || value && IsSelectAnimationActive())
            {
                return;
            }
            
            var target = value ? SELECTING_TRIGGER : DESELECTING_TRIGGER;
            var reverse = value ? DESELECTING_TRIGGER : SELECTING_TRIGGER;
            
            // Clearing the opposite trigger stops a pending one from firing after this one.
            // Without it, a quick select then deselect could play both.
            selectionAnimation.ResetTrigger(reverse);
            selectionAnimation.SetTrigger(target);
        }

        private bool IsSelectAnimationActive()
        {
            // The state name is matched against SELECTING_TRIGGER, so this relies on the Animator
            // state having the same name as the trigger.
            return IsCurrentAnimation(SELECTED_STATE) || IsCurrentAnimation(SELECTING_TRIGGER);
        }

        private bool IsCurrentAnimation(string n)
        {
            return selectionAnimation.GetCurrentAnimatorStateInfo(0).IsName(n);
        }

        private void CheckAnimationInit()
        {
            if (!selectionAnimation.isInitialized)
            {
                //костыль: анимаху обязательно инициализировать. Так как работа происходит весьма 
                //нетрицивиальная, мы находим активную анимацию и пересоздаем ее, чтобы она пошла в начало.
                //иначе она висит в процессе, но не срабатывает, т.к. деактивирована
                selectionAnimation.Rebind();
            }
        }
    }
}
