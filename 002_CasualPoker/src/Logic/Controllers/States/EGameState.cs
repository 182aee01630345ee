/*
 * Top-level game states numbered 0 to 10, declared from Reset and Init through session, name
 * entry, login and data requests to menu and battle.
 */
namespace CasualPoker.Logic.Controllers.States
{
    public enum EGameState
    {
        Undefined = 0,
        Reset = 1,
        Init = 2,
        SessionStart = 3,
        EnterUserName = 4,
        Login = 5,
        RequestAdditionalData = 6,
        ResumeBattle = 7,
        StartFirstBattle = 8,
        MainMenu = 9,
        BattleInProgress = 10,
    }
}
