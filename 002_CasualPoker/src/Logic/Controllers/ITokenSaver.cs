/*
 * Stores a user token: a presence flag, the saved value, save and clear.
 */
namespace CasualPoker.Logic.Controllers
{
    public interface ITokenSaver
    {
        bool hasToken { get; }
        string savedUserToken { get; }
        void SaveToken(string token);
        void ClearToken();
    }
}
