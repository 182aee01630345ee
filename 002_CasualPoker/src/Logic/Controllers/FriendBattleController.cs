/*
 * Holds an empty class with only a parameterless constructor and no state.
 */
namespace CasualPoker.Logic.Controllers {
    public class FriendBattleController  {
        public FriendBattleController() {
        }

    }
}
