/*
 * Helpers for ability level display. One builds a level sprite name, so level 3 gives
 * "skill_level_3". The other builds a progress label such as "4/10" from the current and next
 * level counts.
 */
using System.Text;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public class AbilityViewUtils
    {
        private const string SPRITE_NAME_PATTERN = "skill_level_{0}";
		
        public static string GetLevelSpriteName(int level)
        {
            return string.Format(SPRITE_NAME_PATTERN, level);
        }
		
        public static string MakeProgressBarLabelText(int currentLevelCount, int nextLevelCount)
        {
            var builder = new StringBuilder();
            builder.Append(currentLevelCount.ToString());
            builder.Append("/");
            builder.Append(nextLevelCount.ToString());
            return builder.ToString();
        }
    }
}
