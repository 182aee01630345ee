namespace CasualPoker.Model
{
    /// <summary>
    /// Online state of another player; NULL is a shared all-default instance.
    /// </summary>
    public class PlayerStatus
    {
        public static readonly PlayerStatus NULL = new PlayerStatus();

        public bool isOnline;
        public bool isPlaying;
        public int sinceLastAction; // сообщение о том, сколько секунд игрок не производил действий на сервере

        /// <summary>
        /// Any status whose fields are all default counts as null, not only the NULL instance.
        /// </summary>
        public bool isNull => !isOnline && !isPlaying && sinceLastAction == 0;
    }
}
