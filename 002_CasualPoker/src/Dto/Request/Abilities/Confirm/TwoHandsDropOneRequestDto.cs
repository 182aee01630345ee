/*
 * Confirmation that lists the cards of the hand to drop. Each Card is converted with ToString and
 * sent in the original order under "cardsSkip".
 */
using CasualPoker.Model.Battle;
using static CasualPoker.Model.Battle.Card;

namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    public class TwoHandsDropOneRequestDto : BaseConfirmAbilityRequestDto
    {
        public TwoHandsDropOneRequestDto(string gameId, string abilityName, Card[] handToDrop) 
            : base(gameId, abilityName)
        {
            string[] converted = new string[handToDrop.Length];
            for (int i = 0; i < handToDrop.Length; i++)
            {
                converted[i] = handToDrop[i].ToString();
            }

            abilityParams["cardsSkip"] = converted;
        }
    }
}
