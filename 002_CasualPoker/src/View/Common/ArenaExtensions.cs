/*
 * Maps arena ids to the ids used by their views. Two ids are remapped and every other id passes
 * through unchanged; for example, arena id 200 gives preview id "1" and buy-in id "arena_card_1".
 */
using CasualPoker.Model.Arenas;

namespace CasualPoker.View.Common {
	public static class ArenaExtensions {
		private const string CASUAL_ARENA = "200";
		private const string HIGHROLLER_ARENA = "8";

		public static string GetBuyinId(this Arena arena) {
			return string.Format("arena_card_{0}", GetPreviewId(arena));
		}

		public static string GetPreviewId(this Arena arena) {
			return GetViewId(arena.id.ToString());
		}

		public static string GetViewId(string id) {
			switch (id) {
				case CASUAL_ARENA: {
					return "1";
				}
				case HIGHROLLER_ARENA: {
					return "7";
				}
				default:
					return id;
			}
		}
	}
}
