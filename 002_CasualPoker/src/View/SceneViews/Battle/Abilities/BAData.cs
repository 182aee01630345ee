/*
 * Per-card view data: whose card it is, whether it sits in history, whether it accepts clicks, and
 * the model ability, with derived description data.
 */
using CasualPoker.Model.Battle.Ability;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public struct BAData {
        public bool isUser;
        public bool isHistory;
        public bool isClickable;
        public BattleAbility ability;
        
        public BADescriptionData CreateDescData() {
            BADescriptionData desc = new BADescriptionData();
            desc.abilityData = ability;
            desc.isUser = isUser;
            desc.isHistory = isHistory;
            // A disable reason is copied only for a clickable user card in hand that has an
            // ability, so rival and history descriptions never carry one.
            if (isUser && isClickable && !isHistory && ability != null) {
                desc.disableReason = ability.state.disableReason;
            }
            return desc;
        }

        public bool isCanBeApplied => isUser && !isHistory && ability.state.enabled;
        
        public string abilityId {
            get {
                if (ability != null) {
                    return ability.ability.id;
                }
                return null;
            }
        }
    }
}
