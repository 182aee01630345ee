namespace NorleTia.BetterNotifications
{
    /// <summary>
    /// Game-wide values stamped on every notification scheduled: the current session id.
    /// </summary>
    public class NotifProjectParams
    {
        private string _sessionId;

        public string sessionId
        {
            get { return _sessionId; }
        }

        public void SetSessionId(string sid)
        {
            _sessionId = sid;
        }
    }
}
