/*
 * Snapshot of what the description panel shows, used to decide whether a new show or hide request
 * concerns the current content.
 */
using CasualPoker.Model.Battle.Ability;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public struct BADescriptionData {
        public bool isUser;
        public BattleAbility abilityData;
        public EDisableReason? disableReason;
        public bool isHistory;

        public bool showBack => isHistory;
        
        public string GetDesc() {
            return abilityData.descriptionAbility.desc;
        }

        public string GetTitle() {
            return abilityData.descriptionAbility.title;
        }

        /// <summary>
        /// The nullable reason is compared by value and by presence, so null and a set default
        /// value differ. History is compared through showBack, and the ability through EqualHelper.
        /// </summary>
        public bool AreEqual(BADescriptionData other) {
            return isUser == other.isUser && showBack == other.showBack &&
                   disableReason.GetValueOrDefault() == other.disableReason.GetValueOrDefault()
                   && disableReason.HasValue == other.disableReason.HasValue &&
                   EqualHelper.AreEqualObj(abilityData, other.abilityData);
        }
    }
}
