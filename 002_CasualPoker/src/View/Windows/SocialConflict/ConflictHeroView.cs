/*
 * Shows one hero's title and its ability progress as "unlocked/total"; for example, 3 unlocked of
 * 8 abilities gives "3/8".
 */
using CasualPoker.Model.Ability;
using CasualPoker.Model.Social;
using UnityEngine;

namespace CasualPoker.View.Windows.SocialConflict {
    public class ConflictHeroView : MonoBehaviour {
        [SerializeField] protected UILabel profileName;
        [SerializeField] protected UILabel abilitiesCounter;

        public void SetData(ConflictPlayerHero conflictPlayerHero, Hero heroData) {
            // If either argument is null, the title is blanked and the counter is hidden. This
            // method never reactivates the counter on a later call.
            if (conflictPlayerHero != null && heroData != null) {
                profileName.text = heroData.title;
                abilitiesCounter.text =
                    string.Format("{0}/{1}", conflictPlayerHero.unlockedAbilitiesCount, heroData.allAbilities.Count);
            } else {
                profileName.text = string.Empty;
                abilitiesCounter.gameObject.SetActive(false);
            }
        }
    }
}
