/*
 * Turns the server's list of ready player ids into two flags, one for the local user and one for
 * the rival, by comparing each id with the context's user id.
 */
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleAbilities
{
    public class BattleReadyUsersResponseDto : ResponseDto
    {
        public readonly ReadyUsersState states;

        public BattleReadyUsersResponseDto(TinyJSON.Variant data, IParseContext parseContext) : base(CommandType.EClientCommand.GameReadyUsers)
        {
            ProxyArray usersReady = data["usersReady"] as ProxyArray;
            
            bool userReady = false;
            bool rivalReady = false;

            for (int i = 0; i < usersReady.Count; i++)
            {
                int playerId = (int)usersReady[i];

                // Any id other than the local user's counts as the rival: with userID 12, the list
                // [12, 34] sets both flags and [34] sets only rivalReady.
                if (playerId == parseContext.userID)
                {
                    userReady = true;
                }
                else
                {
                    rivalReady = true;
                }
            }

            states = new ReadyUsersState(userReady, rivalReady);
        }
    }
}
