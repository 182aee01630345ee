/*
 * Wraps one clan event as the data item of a scroll cell.
 */
using CasualPoker.Model.Clans.Events;
using Scroll.Content;
using NorleTia;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class ClanScrollContentData : BaseContentData
    {
        public ClanEvent data;
    }
}
