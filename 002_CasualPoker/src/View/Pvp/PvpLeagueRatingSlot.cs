/*
 * Fills one row of the league rating with name, place and points. The user's row shows its own
 * place label at full alpha, while other rows use the second label at _notUserAlpha. An arrow
 * shows whether the place went up or down, or neither.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Ratings;
using UnityEngine;

namespace CasualPoker.View.Pvp
{
    public class PvpLeagueRatingSlot : MonoBehaviour
    {
        public enum EPlaceIndicatorState
        {
            Disabled,
            Down,
            Up
        }
        
        [SerializeField]
        protected UILabel _nameLabel;
        [SerializeField]
        protected UILabel _userPlaceLabel;
        [SerializeField]
        protected UILabel _notUserPlaceLabel;
        [SerializeField]
        protected UILabel _pointsLabel;
        [SerializeField]
        protected UIWidget _changeAlphaWidget;
        [SerializeField]
        protected float _notUserAlpha;

        [SerializeField] 
        protected GameObject _placeUpIndicator;
        [SerializeField] 
        protected GameObject _placeDownIndicator;

        public void SetData(LeaguePlayerData lpd, bool isUser)
        {
            _nameLabel.text = lpd.name;
            // N0 adds group separators and drops decimals, so 12345 shows as "12,345" in an
            // English culture.
            _userPlaceLabel.text = lpd.place.ToString("N0");
            _notUserPlaceLabel.text = lpd.place.ToString("N0");
            _pointsLabel.text = lpd.value.ToString("N0");

            _userPlaceLabel.cachedGameObject.SetActive(isUser);
            _notUserPlaceLabel.cachedGameObject.SetActive(!isUser);
            _changeAlphaWidget.alpha = isUser ? 1f : _notUserAlpha;
        }

        public void UpdatePlaceIndicator(EPlaceIndicatorState state)
        {
            // Disabled turns both arrows off, and each other state turns on only its own arrow.
            _placeDownIndicator.SetActive(state == EPlaceIndicatorState.Down);
            _placeUpIndicator.SetActive(state == EPlaceIndicatorState.Up);
        }
    }
}
