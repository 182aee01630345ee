/*
 * Sets up the shared battle tap hint for emoji with a battle-count threshold of one and a storage
 * key of its own.
 */
using CasualPoker.Storage;

namespace CasualPoker.View.SceneViews.Battle.Emoji
{
    public class EmojiTapHint : BattleTapHint
    {
        protected override int battleCountHintThreshold
        {
            get
            {
                return 1;
            }
        }

        protected override string saveKey
        {
            get
            {
                return CookieKeys.SHOW_EMOJI_HINT;
            }
        }
    }
}
