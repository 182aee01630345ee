/*
 * Carries one invitable friend and an optional clan name to an InviteContent row.
 */
using NorleTia.Social;

namespace CasualPoker.View.Clans.Friends
{
    public class InviteContentData : Scroll.Content.BaseContentData
    {
        #region PUBLIC FIELDS

        public SNInviteFriend friend;
        public string clan;

        #endregion
    }
}
