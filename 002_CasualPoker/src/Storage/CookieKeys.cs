/*
 * Central list of PlayerPrefs key names. Each property passes a fixed base name through
 * PathHelper.PrefixPref, so every key gets the same prefix, recomputed on every read. The class is
 * abstract with a protected constructor, so it serves only as a base and a holder of static keys.
 * Changing a base name here leaves values saved under the old key unread. Keys are matched as
 * exact strings, so the case of each base name matters.
 */
using NorleTia;

namespace CasualPoker.Storage
{
	public abstract class CookieKeys
	{
        protected CookieKeys()
        { }

        public static string SELECTED_LANG { get { return PathHelper.PrefixPref("lastSelectedLang"); } }
        public static string SOUND { get { return PathHelper.PrefixPref("isSoundEnabled"); } }
        public static string MUSIC { get { return PathHelper.PrefixPref("isMusicEnabled"); } }
        public static string LOGIN_TOKEN { get { return PathHelper.PrefixPref("userLoginToken"); } }
		public static string NEW_CARDS { get { return PathHelper.PrefixPref("newAbilityCards"); } }
		public static string SOCIAL_FIRST_INIT { get { return PathHelper.PrefixPref("socialFirstInit"); } }
		public static string SOCIAL_GROUP_JOINED { get { return PathHelper.PrefixPref("socialGroupJoined"); } }
		public static string SHOW_COMBINATION_HINT { get { return PathHelper.PrefixPref("showCombinationHint"); } }
		public static string ERROR_VIEW_USER_ID { get { return PathHelper.PrefixPref("errorViewUserId"); } }
        public static string REWARD_SEQUENCE_EXP { get { return PathHelper.PrefixPref("rewardSequenceExp"); } }
        public static string SHOW_EMOJI_HINT { get { return PathHelper.PrefixPref("showEmojiHint"); } }
        public static string INCOMING_FRIEND_NAME_KEY { get { return PathHelper.PrefixPref("INCOMING_FRIEND_NAME"); } }
        public static string OUTGOING_FRIEND_NAME_KEY { get { return PathHelper.PrefixPref("OUTGOING_FRIEND_NAME"); } }
        public static string LEAGUE_PLACE_SAVER_KEY { get { return PathHelper.PrefixPref("LeaguePlaceSaver.Data"); } }
        public static string LAST_BUY_IN_KEY { get { return PathHelper.PrefixPref("lastBuyIn"); } }        
        public static string LAST_QUEST_ID_KEY { get { return PathHelper.PrefixPref("MAX_QUEST_ID"); } }        
    }
}
