namespace CasualPoker.Logic.Controllers
{
    /// <summary>
    /// Objects that need the server session id; they get it when a session starts and null when
    /// it is lost.
    /// </summary>
    public interface ISessionHolder
    {
        void SetSessionId(string sid);
    }
}
