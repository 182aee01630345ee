/*
 * Extends a player list row with clan data: a role badge, an online status child and capsule
 * points, on top of the base row filled by the inherited SetData.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans;
using CasualPoker.View.Common;
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class ClanPlayerListSlot : PlayerListSlot
    {
        [SerializeField] protected UILabel _donationLabel;
        [SerializeField] protected ClanPlayerRoleView _roleView;
        [SerializeField] protected PlayerStatus _playerStatusPrefab;
        [SerializeField] protected Transform _playerStatusParent;

        [SerializeField] protected UITable _playerStatesTable;
        [SerializeField] protected UILabel _clanCapsulePoints;

        private PlayerStatus _playerStatus;

        public void SetData(ClanPlayerData d, int index, bool isUser, bool showCupsXorPoints)
        {
            // The status child is created on first use and reused when the slot is filled again.
            if (_playerStatus == null)
            {
                _playerStatus = GameObjectUtils.AddChildSimple(_playerStatusParent, _playerStatusPrefab, true, false);
            }

            // Passes index + 1 to the base SetData, so list index 0 appears as position 1.
            SetData(index + 1, d, isUser);
            _roleView.SetData(d.role);
            _playerStatus.SetState(d.playerStatus);
            // The table is repositioned after the role and status change, because the role view
            // may deactivate itself.
            _playerStatesTable.Reposition();

            if (d.pointsChest.HasValue)
            {
                _clanCapsulePoints.text = d.pointsChest.Value.ToString("N0");
            }
            else
            {
                // A null pointsChest shows a dash instead of a number.
                _clanCapsulePoints.text = "-";
            }

            // The points label is visible only when showCupsXorPoints is false.
            _clanCapsulePoints.cachedGameObject.SetActive(!showCupsXorPoints);
        }
    }
}
