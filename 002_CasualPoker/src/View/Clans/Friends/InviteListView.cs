/*
 * Fills a scrollable grid with one InviteContent row per invitable friend and relays row taps
 * through Selected. Show rebuilds the rows only when the list differs from the last one shown;
 * otherwise it just resets the scroll position.
 */
using System;
using System.Collections.Generic;
using NorleTia.Social;
using UnityEngine;

namespace CasualPoker.View.Clans.Friends
{
    public class InviteListView : Scroll.Content.GridContentManager
    {
        #region PROTECTED FIELDS

        [SerializeField]
        protected GameObject _noFriendsLabel;

        [SerializeField]
        protected UITable _inviteTable;

        #endregion

        #region EVENTS

        public event Action<SNInviteFriend> Selected;

        #endregion

        #region PRIVATE FIELDS

        private SNInviteFriend[] _invitables;

        #endregion

        #region PUBLIC METHODS

        public void Show(SNInviteFriend[] invitables)
        {
            // For example, showing the same two names again in the same order only scrolls back to
            // the start and builds nothing.
            if (!AreEqual(invitables))
            {
                _invitables = invitables;
                _noFriendsLabel.SetActive(_invitables.Length == 0);

                var dataCol = new List<Scroll.Content.BaseContentData>(_invitables.Length);
                foreach (var friend in _invitables)
                {
                    var data = new InviteContentData
                    {
                        friend = friend
                    };
                    dataCol.Add(data);
                }

                SetData(dataCol, true);
                _grid.Reposition();
                _inviteTable.Reposition();
            }
            else
            {
                _scrollView.ResetPosition();
            }
        }

        private bool AreEqual(SNInviteFriend[] invitables)
        {
            // Lists match only with equal length and equal names at each index; tokens and other
            // fields are not compared.
            if (_invitables == null || _invitables.Length != invitables.Length)
            {
                return false;
            }

            for (var i = 0; i < invitables.Length; i++)
            {
                if (invitables[i].name != _invitables[i].name)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region PROTECTED METHODS

        protected override void OnContentCreate(Scroll.Content.BaseContent content)
        {
            // Each created row is wired to SlotSelectedHandler so that its taps reach Selected.
            var inviteContent = content as InviteContent;
            inviteContent.Selected += SlotSelectedHandler;
        }

        #endregion

        #region PRIVATE METHODS

        private void SlotSelectedHandler(SNInviteFriend inviteFriend)
        {
            if (Selected != null)
            {
                Selected(inviteFriend);
            }
        }

        #endregion
    }
}
