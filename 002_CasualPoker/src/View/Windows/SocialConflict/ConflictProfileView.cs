/*
 * Displays one side of a profile conflict: the name, experience, both currencies and a row of hero
 * views, in either a shrunk or a full layout. The owning window calls SetData, then listens to
 * OnProgressSelected when the player picks this profile and to OnDetailsShown when it expands.
 * Both events pass the profile id. The window collapses the other profile through
 * UpdateSelectionView, so only one stays expanded.
 */
using System;
using NorleTia.Utils;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Social;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Windows.SocialConflict {
    public class ConflictProfileView : MonoBehaviour {
        [SerializeField] protected GameObject currentProgressLabel;
        [SerializeField] protected GameObject anotherProgressLabel;
        [SerializeField] protected UILabel playerName;
        [SerializeField] protected UILabel exp;
        [SerializeField] protected UILabel moneySoft;
        [SerializeField] protected UILabel moneyHard;
        [SerializeField] protected ConflictHeroView[] heroViews;
        [SerializeField] protected GameObject shrinkedView;
        [SerializeField] protected GameObject fullView;

        private IGameDataController _dataController;
        private ConflictPlayerData _playerData;
        private bool _isCurrentPlayer;
        private bool _isSelected;
        
        public event Action<int> OnProgressSelected;
        public event Action<int> OnDetailsShown;
        
        public void SetData(IGameDataController dataController, ConflictPlayerData playerData, bool isCurrentPlayer) {
            _isCurrentPlayer = isCurrentPlayer;
            _dataController = dataController;
            _playerData = playerData;
            InitViews();
        }

        [UsedImplicitly]
        public void SelectProgress() {
            // Reports this profile's id to the window, which asks for confirmation before applying
            // the choice.
            OnProgressSelected.Fire(_playerData.id);
        }

        [UsedImplicitly]
        public void ShowDetails() {
            // Only a collapsed profile expands; clicking an already expanded profile changes
            // nothing and raises no event.
            if (!_isSelected) {
                UpdateSelectionView(!_isSelected);
                OnDetailsShown.Fire(_playerData.id);
            }
        }

        public void UpdateSelectionView(bool isSelected) {
            // Skips toggling the views when the requested state already matches.
            if (_isSelected != isSelected) {
                _isSelected = isSelected;
                shrinkedView.SetActive(!_isSelected);
                fullView.SetActive(_isSelected);
            }
        }

        private void InitViews() {
            currentProgressLabel.SetActive(_isCurrentPlayer);
            anotherProgressLabel.SetActive(!_isCurrentPlayer);

            if (!_isCurrentPlayer) {
                // The name label is written only for the other player; the current player's label
                // keeps whatever it already shows.
                playerName.text = _playerData.playerName;
            }
            // "N0" formats with group separators and no decimals; for example, 1234567 becomes
            // "1,234,567" in an English culture.
            exp.text = _playerData.exp.ToString("N0");
            moneySoft.text = _playerData.moneySoft.ToString("N0");
            moneyHard.text = _playerData.moneyDust.ToString("N0");

            // Hero ids are 1-based: view i shows hero i + 1, so the array order must follow hero
            // ids starting at 1.
            for (var i = 0; i < heroViews.Length; i++) {
                var heroId = i + 1;
                heroViews[i].SetData(_playerData.GetHero(heroId), _dataController.GetHeroById(heroId));
            }

            // The current player's profile starts expanded and the other starts collapsed. Setting
            // the views directly forces them even when _isSelected already held the same value.
            _isSelected = _isCurrentPlayer;
            shrinkedView.SetActive(!_isSelected);
            fullView.SetActive(_isSelected);
        }
    }
}
