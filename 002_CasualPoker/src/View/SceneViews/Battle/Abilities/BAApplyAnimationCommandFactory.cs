/*
 * Turns a batch of battle animation records into UI queue commands. Only ability animation entries
 * are used. A user entry becomes a manual apply command keyed by the ability id, and a rival entry
 * becomes a reveal command; both share one animation context.
 */
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.Command.UiCommands;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BAApplyAnimationCommandFactory {
        private readonly BAAnimationContext _context;

        public BAApplyAnimationCommandFactory(BAAnimationContext context) {
            _context = context;
        }
        
        public void AddAnimationUICommands(BattleUIQueue uiQueue, BaseAnimData[] animData) {
            foreach (var data in animData) {
                if (!(data is AbilityAnimData abilityAnimData)) {
                    continue;
                }
                if (abilityAnimData.isUser) {
                    uiQueue.AddUICommand(new ManualApplyUserAbilityCommand(abilityAnimData.ability.ability.id, _context));
                } else {
                    uiQueue.AddUICommand(new ShowRivalAbilityCommand(_context.rivalAbilities, abilityAnimData.ability));
                }
            }
        }
    }
}
