/*
 * Splits a combined action message into up to three parts, each parsed only when its key is
 * present: abilities awaiting confirmation, available abilities and available poker actions. A
 * missing key leaves the matching property null, so callers must check each property before use.
 */
using CasualPoker.Dto.Response.BattleAbilities;
using CasualPoker.Dto.Response.BattleActions;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class DoActionCompositeResponseDto : ResponseDto
    {
        private const string CONFIRM_KEY = "DoActionAbilityConfirm";
        private const string POKER_ACTIONS_KEY = "DoActionPoker";
        private const string ABILITIES_KEY = "DoActionAbility";
        
        public DoActionCompositeResponseDto(Variant data, IParseContext pc) : base(CommandType.EClientCommand.DoActionComposite)
        {
            ProxyObject dataObj = data as ProxyObject;

            // Each part's parser receives the nested value under its key, not the whole message.
            this.abilitiesToConfirmData = CheckForConsistency(dataObj, CONFIRM_KEY)
                ? new AbilityConfirmResponseDto(data[CONFIRM_KEY], pc)
                : null;

            this.availableAbilitiesData = CheckForConsistency(dataObj, ABILITIES_KEY)
                ? new DoActionAbilityResponseDto(data[ABILITIES_KEY], pc)
                : null;

            this.availableActionsData = CheckForConsistency(dataObj, POKER_ACTIONS_KEY)
                ? new GetAvailableActionsResponseDto(data[POKER_ACTIONS_KEY])
                : null;
        }

        public DoActionAbilityResponseDto availableAbilitiesData { get; private set; }
        public GetAvailableActionsResponseDto availableActionsData { get; private set; }
        public AbilityConfirmResponseDto abilitiesToConfirmData { get; private set; }

        /// <summary>
        /// Only the key's presence is tested; a key with an empty value is still handed to its
        /// parser.
        /// </summary>
        private bool CheckForConsistency(ProxyObject data, string key)
        {
            if (data.TryGetValue(key, out Variant obj))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
