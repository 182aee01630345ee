/*
 * A scroll slot that forwards data updates and show or hide requests to its cell's CSItem.
 * RunHideAnimation returns false when there is no cell or view to animate, and the manager then
 * removes the event at once instead of waiting for HideComplete.
 */
using Scroll.Content;
using NorleTia;
using CasualPoker.Model.Clans.Events;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class ClanScrollContentSlot : VariousHeightContentSlot
    {
        public void RunShowAnimation()
        {
            RunAnimation(false);
        }

        public bool RunHideAnimation()
        {
            return RunAnimation(true);
        }

        public void UpdateData(ClanEvent e)
        {
            ClanScrollContent customContent = content as ClanScrollContent;
            // Logged and skipped when the slot holds no clan content.
            if (customContent != null)
            {
                customContent.UpdateData(e);
            }
            else
            {
                Log.Error("[ClanScrollContentSlot] UpdateData() null content");
            }
        }

        /// <summary>
        /// True means the view's animation was started; for a hide, the data is removed when the
        /// animation completes.
        /// </summary>
        private bool RunAnimation(bool hide)
        {
            ClanScrollContent customContent = content as ClanScrollContent;
            if (customContent == null)
            {
                Log.Error("[ClanScrollContentSlot] RunAnimation() null content");
                return false;
            }
            if (customContent.view == null)
            {
                Log.Error("[ClanScrollContentSlot] RunAnimation null view");
                return false;
            }
            
            if (hide)
            {
                customContent.view.RunHideAnimation();
            }
            else
            {
                customContent.view.RunShowAnimation();
            }
            
            return true;
        }
    }
}
