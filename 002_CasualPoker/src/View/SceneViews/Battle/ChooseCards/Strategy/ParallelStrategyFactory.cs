/*
 * Builds ParallelChooseStrategy instances for four abilities. Each one chooses from exactly two
 * screen positions, each with its own hint tag, plus a confirm tag and a choose-label tag. The
 * incoming params are cast to BaseSelectCardsInParams, so their count limits apply to both
 * positions. The position pairs are hand and board, hand and opponent (for change and for lock),
 * and deck and board.
 */
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public static class ParallelStrategyFactory
    {
        public static BaseConfirmViewCardsStrategy ChangeCardMyToCommonChoose(BaseInConfirmationParams confParams)
        {
            ParallelChooseStrategy.ChooseListInfo[] infos = new ParallelChooseStrategy.ChooseListInfo[2];
            infos[0] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid,
                "ET_CHANGE_CARD_HAND_HINT");
            infos[1] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.middleCardsGrid,
                "ET_CHANGE_CARD_BOARD_HINT");
            // The hand uses bottomSimpleCardsGrid, which OnConfirmClick reads as the bottom list,
            // and the board becomes the middle list of the confirmation.
            return new ParallelChooseStrategy(confParams as BaseSelectCardsInParams, infos,
                "ET_DONE", "ET_SWAP");
        }

        public static BaseConfirmViewCardsStrategy ChangeCardsMyAndOpponentChoose(
            BaseInConfirmationParams confParams)
        {
            ParallelChooseStrategy.ChooseListInfo[] infos = new ParallelChooseStrategy.ChooseListInfo[2];

            infos[0] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid,"ET_CHANGE_CARD_HAND_HINT");
            infos[1] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.topCardsGrid, "ET_CHANGE_CARD_OPPONENT_HINT");
            // Same positions as LockCardsMyAndOpponentChoose, with different hint tags and the
            // ET_CHANGE label; the confirmation carries bottom and opponent lists.
            return new ParallelChooseStrategy(confParams as BaseSelectCardsInParams, infos,
                "ET_DONE", "ET_CHANGE");
        }

        public static BaseConfirmViewCardsStrategy LockCardsMyAndOpponentChoose(BaseInConfirmationParams confParams)
        {
            ParallelChooseStrategy.ChooseListInfo[] infos = new ParallelChooseStrategy.ChooseListInfo[2];

            infos[0] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid, "ET_LOCK_CARD_HAND_HINT");
            infos[1] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.topCardsGrid, "ET_LOCK_CARD_OPPONENT_HINT");

            return new ParallelChooseStrategy(confParams as BaseSelectCardsInParams, infos,
                "ET_DONE", "ET_LOCK");
        }

        public static BaseConfirmViewCardsStrategy ChangeCardCommonFromListChoose(BaseInConfirmationParams confParams)
        {
            ParallelChooseStrategy.ChooseListInfo[] infos = new ParallelChooseStrategy.ChooseListInfo[2];

            // No bottom grid is configured here, so OnConfirmClick sends null for the bottom list
            // and the deck selection goes in the deck list.
            infos[0] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.deckGrid, "ET_PICK_A_CARD");
            infos[1] = new ParallelChooseStrategy.ChooseListInfo(ChooseCardsInfo.EScreenPos.middleCardsGrid, "ET_CHANGE_CARD_BOARD_HINT");

            return new ParallelChooseStrategy(confParams as BaseSelectCardsInParams, infos,
                "ET_DONE", "ET_CHANGE");
        }
    }
}
