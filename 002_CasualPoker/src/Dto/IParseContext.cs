using CasualPoker.Logic.Controllers;

namespace CasualPoker.Dto
{
    /// <summary>
    /// What a response parser needs to know about the running battle: who the local user and the
    /// rival are, which battle it is, and the game data to look heroes and abilities up in.
    /// </summary>
    public interface IParseContext
    {
        int userID { get; }
        int rivalID { get; }
        string battleID { get; }
        IGameDataController gameData { get; }

        /// <summary>
        /// The hero that the given player plays in this battle.
        /// </summary>
        int GetHeroId(int playerId);
    }
}
