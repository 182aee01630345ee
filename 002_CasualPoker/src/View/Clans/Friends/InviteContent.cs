/*
 * Renders one invitable friend row with a name, an optional clan label and an avatar, and reports
 * the stored friend through Selected when the row is tapped.
 */
using System;
using NorleTia.Social;
using UnityEngine;

namespace CasualPoker.View.Clans.Friends
{
    public class InviteContent : Scroll.Content.BaseContent
    {
        #region PROTECTED FIELDS

        [SerializeField]
        protected ImageLoader _avatar;

        [SerializeField]
        protected UILabel _friendName;

        [SerializeField]
        protected UILabel _clanName;

        #endregion

        #region EVENTS

        public event Action<SNInviteFriend> Selected;

        #endregion

        #region PRIVATE FIELDS

        private SNInviteFriend _friend;

        #endregion

        #region PUBLIC METHODS

        public override void SetData(Scroll.Content.BaseContentData data)
        {
            // The data is cast to InviteContentData. When no clan is given, the clan label is
            // hidden and emptied.
            var inviteData = data as InviteContentData;
            _friend = inviteData.friend;

            _friendName.text = _friend.name;
            _clanName.gameObject.SetActive(inviteData.clan != null);
            _clanName.text = inviteData.clan ?? string.Empty;
            _avatar.LoadPhoto(inviteData.friend.avatarUrl, null);
        }

        #endregion

        #region UI CALLBACKS

        public void OnSelect()
        {
            if (Selected != null)
            {
                Selected(_friend);
            }
        }

        #endregion
    }
}
