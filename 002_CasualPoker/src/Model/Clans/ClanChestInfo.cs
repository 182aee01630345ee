using Utils;

namespace CasualPoker.Model.Clans
{
	public class ClanChestInfo
    {
        /// Max level. NOTE: MUST be synchronized with the same const on server-side.
        public const int MAX_LEVEL = 10;

        public bool active;
        public TimeMark end;
        public TimeMark start;
        public int level;
		public int pointsTotal;
        public int pointsRequire;

        /// <summary>
        /// While active the timer runs to the end of the chest; otherwise it runs to its next
        /// start.
        /// </summary>
        public TimeMark currentTimer => active ? end : start;
    }
}
