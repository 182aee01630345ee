using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Storage;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    // фабрика, на выходе получаем различные стратегии подтверждений - отображение карт (пула карт) для выбора, подбор функции подтверждения 
    // и функции отправки подтверждения - всё в классах стратегиях
    public static class SimpleSelectStrategyFactory
    {
        public static BaseConfirmViewCardsStrategy HandChooseStrategy(BaseInConfirmationParams confParams)
        {
            // The first text is the confirm label, the second the choose label, and the third the
            // hint.
            return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_DROP"), Locale.GetText("ET_DROP_CARDS"));
        }

        public static BaseConfirmViewCardsStrategy CreateChangeWithMinMax(BaseInConfirmationParams confParams)
        {
            // Has no confirm label; the min and max buttons send the choice.
            return new SelectWithMinMaxStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_CHANGE"),
                Locale.GetText("ET_SELECT_CARDS_TO_CHANGE"));
        }

        // создание стратегии с функционалом - замени карты
        public static BaseConfirmViewCardsStrategy CreateChangeCardsStrategy(BaseInConfirmationParams confParams)
		{
		    // Same labels as the min/max change, but confirmed with Done instead.
		    return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_CHANGE"), Locale.GetText("ET_SELECT_CARDS_TO_CHANGE"));
		}
		// создание стратегии с функционалом - поменять мои карты на карты соперника
		public static BaseConfirmViewCardsStrategy CreateChangeMyCardsToRivalStrategy(BaseInConfirmationParams confParams)
		{
		    return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_SWAP"), Locale.GetText("ET_SELECT_CARDS_TO_SWAP"));
		}
		// создание стратегии с функционалом - скрыть карты
		public static BaseConfirmViewCardsStrategy CreateHideCardCommonChooseStrategy(BaseInConfirmationParams confParams)
		{
		    return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_HIDE"), Locale.GetText("ET_SELECT_CARDS_TO_HIDE"));
		}
		// создание стратегии с функционалом - зафиксировать карты
		public static BaseConfirmViewCardsStrategy CreateLockCardsStrategy(BaseInConfirmationParams confParams)
		{
		    return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_LOCK"), Locale.GetText("ET_SELECT_CARDS_TO_LOCK"));
		}
		// создание стратегии с функционалом - изменить цвет карт
		public static BaseConfirmViewCardsStrategy CreateChangeCardColorStrategy(BaseInConfirmationParams confParams)
		{
		    return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_CHANGE"), Locale.GetText("ET_SELECT_CARDS_TO_CHANGE_COLOR"));
		}
		// создание стратегии с функционалом - заменить карты на карты соперника
		public static BaseConfirmViewCardsStrategy CreateChangeCommonCardToRivalStrategy(BaseInConfirmationParams confParams)
		{
		    return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_CHANGE"), Locale.GetText("ET_SELECT_COMMON_CARDS_TO_RIVAL"));
		}
		// создание стратегии с функционалом - выбрать только одну произвольную карту
		public static BaseConfirmViewCardsStrategy CreateOneCardSelectStrategy(BaseInConfirmationParams confParams)
		{
		    return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_SELECT"), Locale.GetText("ET_PICK_A_CARD"));
		}
		// создание стратегии с функционалом - выбрать только одну произвольную карту для сожжения
		public static BaseConfirmViewCardsStrategy CreateBurnOneCardStrategy(BaseInConfirmationParams confParams)
		{
            return new SimpleSelectCardsStrategy(confParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"),
                Locale.GetText("ET_BURN"), Locale.GetText("ET_SELECT_YOUR_CARD_TO_BURN"));
        }
    }
}
