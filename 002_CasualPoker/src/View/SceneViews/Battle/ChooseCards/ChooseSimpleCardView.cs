/*
 * Shows a single card in a suit-choice grid that can be clicked, disabled or selected. The card
 * view is created lazily on the first SetCard and then reused. Selection moves the card to
 * _selectedPos and shows a highlight. Disabling turns off the collider and shows an overlay.
 * Clicks are reported through ClickEvent.
 */
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Cards;
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class ChooseSimpleCardView : MonoBehaviour
    {
        [SerializeField]
        protected CardView _cardViewPrefab;
        [SerializeField]
        protected Transform _cardViewParent;

        [SerializeField]
        protected Vector3 _selectedPos;

        [SerializeField]
        protected Collider _clickCollider;
        [SerializeField]
        protected GameObject _disabledView;
        [SerializeField]
        protected GameObject _selectedView;

        public event Action<ChooseSimpleCardView> ClickEvent;

        private CardView _cardView;

        public void SetCard(Card c)
        {
            // Created only once, so ShowValue is applied once and later calls just swap the card.
            if (_cardView == null)
            {
                _cardView = _cardViewParent.AddChildSimple<CardView>(_cardViewPrefab);
                _cardView.ShowValue();
            }
            _cardView.SetCard(c);
        }

        public void SetCardEnabled(bool value)
        {
            // Turning off the collider prevents clicks while the card is disabled.
            _clickCollider.enabled = value;
            _disabledView.SetActive(!value);
        }

        public void SetSelected(bool value)
        {
            _cardViewParent.localPosition = value ? _selectedPos : Vector3.zero;
            _selectedView.SetActive(value);
        }

        [UsedImplicitly]
        private void OnClick()
        {
            ClickEvent.Fire(this);
        }
    }
}
