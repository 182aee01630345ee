/*
 * Builds and sends the player's in-battle requests: betting actions, turn finish, ability use,
 * ability confirmations and giving up. Each request is tagged with the battle id read from the
 * parse context at the moment of sending. Confirmations that select cards also carry the user and
 * rival ids from the same context. Nothing is kept between calls. A skip is expressed by sending a
 * fixed marker string in place of an ability id.
 */
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using static CasualPoker.Model.CommandType;

using CasualPoker.Dto;
using CasualPoker.Dto.Request.Abilities;
using CasualPoker.Dto.Request.Abilities.Confirm;
using CasualPoker.Dto.Request.GameActions;
namespace CasualPoker.Logic.Controllers
{
    public class RequestSender
    {
        /// <summary>
        /// Sent instead of an ability id to mark a skipped step, both when applying an ability
        /// without an id and when skipping a confirmation.
        /// </summary>
        const string SKIP_APPLY_ABILITY_STEP = "_SKIP_";
        readonly ICommandDispatcher _dispatcher;
        readonly IParseContext _parseContext;
        
        public RequestSender(ICommandDispatcher dispatcher, IParseContext parseContext)
        {
            _dispatcher = dispatcher;
            _parseContext = parseContext;
        }
        
        /// <summary>
        /// Plain actions need only the battle id. Raise adds the amount exactly as passed, with no
        /// check here.
        /// </summary>
        public void SendCallAction()
        {
            _dispatcher.SendCommand(new CallRequestDto(_parseContext.battleID));
        }

        public void SendCheckAction()
        {
            _dispatcher.SendCommand(new CheckRequestDto(_parseContext.battleID));
        }

        public void SendFoldAction()
        {
            _dispatcher.SendCommand(new FoldRequestDto(_parseContext.battleID));
        }

        public void SendRaiseAction(int amount)
        {
            _dispatcher.SendCommand(new RaiseRequestDto(_parseContext.battleID, amount));
        }

        public void SendAllInAction()
        {
            _dispatcher.SendCommand(new AllInRequestDto(_parseContext.battleID));
        }

        public void SendFinishTurnAction()
        {
            _dispatcher.SendCommand(new BaseGameRequestDto(EServerCommand.GameActionTurnFinish, _parseContext.battleID));
        }

        public void SendApplyAbilityAction(string id)
        {
            // A null or empty id becomes the skip marker, so the request never carries an empty
            // ability id.
            _dispatcher.SendCommand(new ApplyAbilityRequestDto(_parseContext.battleID, 
                string.IsNullOrEmpty(id) ? SKIP_APPLY_ABILITY_STEP : id));
        }
        
        public void SendAbilityConfirmation(AbilityData abilityData, BaseOutConfirmationParams confirmationParams)
        {
            // Each case casts the params to the subclass matching its confirmation type and reads
            // that subclass's fields. The result of the as cast is used without a null check, so
            // the params object must really be of that subclass.
            switch (confirmationParams.type)
            {
                case EConfirmationType.HandDoubleChoose:
                    TwoHandsDropOneOutParams twoHandsDropCardParams = confirmationParams as TwoHandsDropOneOutParams;
                    _dispatcher.SendCommand(new TwoHandsDropOneRequestDto(_parseContext.battleID, abilityData.id, twoHandsDropCardParams.cards));
                    break;
                
                case EConfirmationType.ViewCardMinMaxChoose:
                    ShowMinMaxRivalCardOutParams showMinMaxRivalCardOutParams = confirmationParams as ShowMinMaxRivalCardOutParams;
                    _dispatcher.SendCommand(new ShowMinMaxRequestDto(_parseContext.battleID, abilityData.id, showMinMaxRivalCardOutParams.isMax));
                    break;
                
                case EConfirmationType.ChangeCardCommonToOpponentMinMaxChoose:
                    SelectWithMinMaxOutParams changeCardCommonToOpponentMinMaxChooseOutParams = confirmationParams as SelectWithMinMaxOutParams;
                    // The selected cards are packaged with both players' ids, and the isMax flag
                    // is sent beside them.
                    BoardOutCards selectedCards = new BoardOutCards(_parseContext.userID, _parseContext.rivalID, changeCardCommonToOpponentMinMaxChooseOutParams.cards);
                    _dispatcher.SendCommand(new SelectWithMinMaxRequestDto(_parseContext.battleID, abilityData.id, selectedCards, changeCardCommonToOpponentMinMaxChooseOutParams.isMax));
                    break;
                
                case EConfirmationType.ChangeCardCommonRankChoose:
                    ChangeCardCommonRankOutParams changeCardCommonRankOutParams = confirmationParams as ChangeCardCommonRankOutParams;
                    // Sends the chosen cards together with the rank deltas from the params.
                    _dispatcher.SendCommand(new ChangeCardCommonRankRequestDto(_parseContext.battleID, abilityData.id, changeCardCommonRankOutParams.cards, changeCardCommonRankOutParams.ranksDelta));
                    break;
                
                case EConfirmationType.RemoveCardsSuitChoose:
                    RemoveSuitOutParams removeSuitOutParams = confirmationParams as RemoveSuitOutParams;
                    _dispatcher.SendCommand(new RemoveSuitAbilityRequestDto(_parseContext.battleID, abilityData.id, removeSuitOutParams.suites));
                    break;
                    
                case EConfirmationType.ViewRankChoose:
                    RankChooseOutParams viewRankChooseOutParams = confirmationParams as RankChooseOutParams;
                    _dispatcher.SendCommand(new RankChooseRequestDto(_parseContext.battleID, abilityData.id, viewRankChooseOutParams.rank));
                    break;
                
                case EConfirmationType.ChangeCardAny2DeckChoose:
                    // Same select request as the default case, plus the chosen deck card's strName
                    // stored in abilityParams under card.
                    DeckChooseOutParams deckOut = confirmationParams as DeckChooseOutParams;
                    BoardOutCards out1 = new BoardOutCards(_parseContext.userID, _parseContext.rivalID, deckOut.cards);
                    var confirmAbilityData1 = new BaseSelectConfirmAbilityRequestDto(_parseContext.battleID, abilityData.id, out1);
                    confirmAbilityData1.abilityParams["card"] = deckOut.card.strName;
                   
                    _dispatcher.SendCommand(confirmAbilityData1);
                    break;
                
                default:
                    // Every type without its own case is treated as a plain card selection. Params
                    // that do not derive from BaseSelectCardsOutParams need their own case.
                    BaseSelectCardsOutParams baseParams = confirmationParams as BaseSelectCardsOutParams;
                    BoardOutCards out2 = new BoardOutCards(_parseContext.userID, _parseContext.rivalID, baseParams.cards);
                    var confirmAbilityData = new BaseSelectConfirmAbilityRequestDto(_parseContext.battleID, abilityData.id, out2);
                    _dispatcher.SendCommand(confirmAbilityData);
                    break;
            }
        }

        public void SendAbilityConfirmationSkip()
        {
            // The skip marker takes the place of the ability id, and the selection is the shared
            // empty card set.
            _dispatcher.SendCommand(new BaseSelectConfirmAbilityRequestDto(_parseContext.battleID, SKIP_APPLY_ABILITY_STEP, BoardOutCards.EMPTY_CARDS));
        }
        
        public void SendGiveup()
        {
            _dispatcher.SendCommand(new GiveupRequestDto(_parseContext.battleID));
        }
    }
}
