/*
 * Chooses which action buttons a clan profile shows for the current user. GetState maps clan
 * membership, role and joining rules to at most one of enter, send request, leave or liquidate.
 * The edit button is decided separately: it shows when the user is in this clan and their role has
 * the clan_edit permission.
 */
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using UnityEngine;

namespace CasualPoker.View.Clans.Profile
{
    public class ClanProfileActionButtons : MonoBehaviour
    {
        private enum EState
        {
            NotVisible,
            Enter,
            SendRequest,
            Leave,
            Liquidate
        }

        #region PROTECTED FIELDS

        [SerializeField]
        protected GameObject _enterButton;

        [SerializeField]
        protected GameObject _sendRequestButton;

        [SerializeField]
        protected GameObject _leaveButton;

        [SerializeField]
        protected GameObject _liquidateButton;

        [SerializeField]
        protected GameObject _editButton;

        #endregion

        #region PUBLIC METHODS

        public void UpdateView(ClanInfo clan, User user, ClanSettings clanSettings)
        {
            var state = GetState(clan, user, clanSettings);
            _enterButton.SetActive(state == EState.Enter);
            _sendRequestButton.SetActive(state == EState.SendRequest);
            _leaveButton.SetActive(state == EState.Leave);
            _liquidateButton.SetActive(state == EState.Liquidate);

            var showEdit = clan.id == user.clanId;
            if (showEdit)
            {
                var role = ClanUtils.GetRole(clan, user.playerData.id);
                showEdit = clanSettings.HasPermission(role, ClanPermission.clan_edit);
            }

            _editButton.SetActive(showEdit);
        }

        private static EState GetState(ClanInfo clan, User user, ClanSettings clanSettings)
        {
            var state = EState.NotVisible;
            // A clanId above zero means the user belongs to some clan; a member of a different
            // clan gets no action button.
            var inAnyClan = user.clanId > 0;
            if (inAnyClan)
            {
                var curClan = clan.id == user.clanId;
                if (curClan)
                {
                    var role = ClanUtils.GetRole(clan, user.playerData.id);
                    // A leader can only liquidate, and only as the sole member; a leader with
                    // membersTotal 3 stays NotVisible. Any other role gets Leave.
                    if (role == ClanRole.Leader)
                    {
                        if (clan.membersTotal == 1)
                        {
                            state = EState.Liquidate;
                        }
                    }
                    else
                    {
                        state = EState.Leave;
                    }
                }
            }
            else
            {
                var canJoinClan = ClanUtils.IsCanJoinClan(clan, user, clanSettings);
                if (canJoinClan)
                {
                    // Open clans are joined directly; closed ones take a join request.
                    if (clan.options.type == ClanOptions.EType.Open)
                    {
                        state = EState.Enter;
                    }
                    else
                    {
                        state = EState.SendRequest;
                    }
                }
            }

            return state;
        }

        #endregion
    }
}
