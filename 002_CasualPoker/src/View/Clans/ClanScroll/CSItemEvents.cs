/*
 * Event hub shared by the items of one scroll. Items call the Send methods with themselves, and
 * each subscriber receives the item, whose eventData identifies the event. The scroll manager
 * creates one instance and subscribes to HideComplete to remove hidden entries; Fire comes from
 * the NorleTia extensions.
 */
using NorleTia;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSItemEvents 
    {
        public event System.Action<CSItem> ViewUserProfile;
        public event System.Action<CSItem> ViewAuthorProfile;
        
        public event System.Action<CSItem> JoinReject;
        public event System.Action<CSItem> JoinAccept;
        
        public event System.Action<CSItem> BattleRequestAccept;
        
        public event System.Action<CSItem> HideComplete;

        public void SendViewUserProfile(CSItem view)
        {
            ViewUserProfile.Fire(view);
        }
        public void SendViewAuthorProfile(CSItem view)
        {
            ViewAuthorProfile.Fire(view);
        }
        
        public void SendJoinReject(CSItem view)
        {
            JoinReject.Fire(view);
        }
        public void SendJoinAccept(CSItem view)
        {
            JoinAccept.Fire(view);
        }
        
        public void SendBattleRequestAccept(CSItem view)
        {
            BattleRequestAccept.Fire(view);
        }
        
        public void SendHideComplete(CSItem view)
        {
            HideComplete.Fire(view);
        }
    }
}
