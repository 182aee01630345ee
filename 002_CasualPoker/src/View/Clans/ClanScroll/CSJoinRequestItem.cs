/*
 * Clan event row for a join request: it shows the requesting user's league icon and reports accept
 * or reject clicks, passing itself, to the item events object held in the shared item params.
 */
using CasualPoker.Model.Clans.Events;
using CasualPoker.View.Clans.ClanIcons;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSJoinRequestItem : CSItem
    {
        [SerializeField] protected PrefabIcon _iconView;

        protected override void UpdateView(ClanEvent data)
        {
            base.UpdateView(data);
            
            _iconView.SetId(data.user.leagueId);
        }

        public void OnClickAccept()
        {
            itemParams.itemEvents.SendJoinAccept(this);
        }

        public void OnClickReject()
        {
            itemParams.itemEvents.SendJoinReject(this);
        }
    }
}
