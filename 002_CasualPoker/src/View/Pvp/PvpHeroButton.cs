/*
 * Shows one hero card in the PvP hero choice. It displays the icon and name, and shows either the
 * exp bonus view or the no-bonus view. Plain clicks and edit-deck clicks are raised as events with
 * the button as sender. As an IExpAnimHero, an exp animation can pin the bonus view on through
 * lock and unlock calls. SetHero must run before heroId is read.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Heroes;
using CasualPoker.View.SceneViews.Heroes.Notif;
using CasualPoker.View.SceneViews.MainMenu.ExpAnimation;
using JetBrains.Annotations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Pvp
{
    public class PvpHeroButton : MonoBehaviour, IExpAnimHero
    {
        [SerializeField]
        protected ExtShaderUISprite _icon;
        [SerializeField]
        protected GameObject _expBonusView;
        [SerializeField]
        protected GameObject _noExpBonusView;
        [SerializeField]
        protected UILabel _heroName;
        [SerializeField]
        protected Animator _animator;
        [SerializeField]
        protected Collider _clickCollider;
        [SerializeField]
        protected Transform _notifParent;
        [SerializeField]
        protected NotifCircle _notifCircle;
        [SerializeField]
        protected HeroBonusHintButton _hintButton;
        [SerializeField]
        protected Collider _editButtonClickCollider;
        [SerializeField]
        protected Transform _expAnimTransform;

        /// <summary>
        /// This holds the last selection value so that OnEnable can push it into the Animator
        /// again.
        /// </summary>
        private bool _isActive;
        private NotifCircle _notifCircleInstance;
        private bool _isExpShowingLocked;
        private HeroCardData _heroCardData;

        public event Action<PvpHeroButton> ClickEditDeckEvent;
        public event Action<PvpHeroButton> ClickEvent;

        public int heroId => _heroCardData.hero.id;
        public Collider clickCollider => _clickCollider;
        public Collider editButtonclickCollider => _editButtonClickCollider;

        Transform IExpAnimHero.GetTransfrorm()
        {
            return _expAnimTransform;
        }

        /// <summary>
        /// While locked, the bonus view stays on whatever the user data says. Unlocking goes back
        /// to the data value.
        /// </summary>
        void IExpAnimHero.LockExpShowing()
        {
            _isExpShowingLocked = true;
            UpdateExpView();
        }

        void IExpAnimHero.UnlockExpShowing()
        {
            _isExpShowingLocked = false;
            UpdateExpView();
        }

        public void Init(int expBonus, bool flipX)
        {
            _hintButton.Init(expBonus, flipX);
        }

        public void SetHero(HeroCardData hcd)
        {
            _heroCardData = hcd;
            _icon.SetSprite(ViewConstants.GetHeroSelectionIcon(heroId));
            _heroName.text = hcd.hero.title;
            UpdateExpView();
        }

        public void EnableNewCardsNotif(UserController uc, IGameDataController gdc)
        {
            // The circle is created once. Each call then replaces only its provider.
            if (_notifCircleInstance == null)
            {
                _notifCircleInstance = GameObjectUtils.AddChildSimple(_notifParent, _notifCircle);
            }

            var value = new SingleHeroAbilitiesNotif(uc, gdc, heroId);
            _notifCircleInstance.SetNotifProvider(value);
        }

        public void SetSelection(bool value)
        {
            _isActive = value;
            // The Animator uses a bool named isActive to drive the selected look.
            _animator.SetBool("isActive", value);
        }

        [UsedImplicitly]
        public void OnClick()
        {
            ClickEvent.Fire(this);
        }

        [UsedImplicitly]
        public void OnClickEditDeck()
        {
            ClickEditDeckEvent.Fire(this);
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            // Only a true selection is re-applied on enable. A false one is left as the Animator
            // has it.
            if (_isActive)
            {
                SetSelection(_isActive);
            }
        }

        private void UpdateExpView()
        {
            // Before SetHero there is nothing to show. Lock calls made that early still take
            // effect, because SetHero calls this method.
            if (_heroCardData == null)
            {
                return;
            }

            // The bonus is shown if it is locked on or if the hero gets exp next battle. The two
            // views are always opposite, and the hint gets the same flag to pick its text.
            var isExpActive = _isExpShowingLocked || _heroCardData.userData.isGetExpNextBattle;
            
            _expBonusView.SetActive(isExpActive);
            _noExpBonusView.SetActive(!isExpActive);
            _hintButton.SetData(isExpActive);
        }
    }
}
