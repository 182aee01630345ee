/*
 * Round-result data for popups, with helpers that read the winners array. Exactly two winners
 * means a draw, and the user wins only when there is one winner whose id matches the user's.
 */
using CasualPoker.Model.Battle;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
    public class BasePopupData
    {
        public FinishRoundData data;
        public PlayerBattleData userData;
        public PlayerBattleData rivalData;

        public bool isDraw
        {
            get { return data.winners != null && data.winners.Length == 2; }
        }

        public bool isDiscard
        {
            get { return data.winType == EWinType.Discard; }
        }

        public bool isUserWinner
        {
            get
            {
                if (data.winners != null && data.winners.Length == 1)
                {
                    return data.winners[0].id == userData.id;
                }
                return false;
            }
        }
    }
}
