/*
 * Decides whether an exp gain should play a hero animation by comparing a new snapshot with one
 * saved earlier. A snapshot holds the user id, total exp and, for each hero, whether that hero
 * gets exp next battle. A hero animates when exp rose by about the daily hero exp and exactly one
 * hero lost that flag. The saved snapshot is static: InitHeroData and
 * CheckAnimationHeroAndSaveData replace it, while HasAnimation only reads it.
 */
using CasualPoker.Model;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.UserLogic
{
    public static class ExpAnimDataAnalyzer
    {
        public class HeroAnimData
        {
            public int heroId;
            public long expDiff;
        }

        /// <summary>
        /// Relative tolerance: a gain within 20% of the daily exp counts as a match.
        /// </summary>
        const float CHANGE_LEAGUE_ERROR_COEF = 0.2f;

        private struct SavedData
        {
            public int userId;
            public long userExp;

            public Hero[] heroes;

            public struct Hero
            {
                public int heroId;
                public bool isGetExpNextBattle;
            }
        }

        private static SavedData s_lastSavedData;

        public static void ResetSavedData()
        {
            s_lastSavedData = default(SavedData);
        }

        public static void InitHeroData(User u)
        {
            s_lastSavedData = GenerateData(u);
        }

        /// <summary>
        /// Leaves the saved snapshot unchanged, so a later CheckAnimationHeroAndSaveData with the
        /// same user data gives the same answer.
        /// </summary>
        public static bool HasAnimation(User u, int heroDailyExp)
        {
            var newData = GenerateData(u);

            var res = TryToFindAnimHero(newData, heroDailyExp);
            return res != null;
        }

        public static HeroAnimData CheckAnimationHeroAndSaveData(User u, int heroDailyExp)
        {
            var newData = GenerateData(u);

            var res = TryToFindAnimHero(newData, heroDailyExp);
            // Saved whatever the result, so the next check compares against this snapshot.
            s_lastSavedData = newData;

            return res;
        }

        private static HeroAnimData TryToFindAnimHero(SavedData newData, int heroDailyExp)
        {
            // A different user, or no rise in exp, means no animation. After ResetSavedData the
            // saved id and exp are both 0.
            if (s_lastSavedData.userId != newData.userId || s_lastSavedData.userExp >= newData.userExp)
            {
                return null;
            }

            long diff = newData.userExp - s_lastSavedData.userExp;
            if (!IsHeroDailyExp(diff, heroDailyExp))
            {
                return null;
            }

            // Null saved heroes, as after ResetSavedData, or a changed hero count ends the check
            // with a warning.
            if (s_lastSavedData.heroes == null || newData.heroes.Length != s_lastSavedData.heroes.Length)
            {
                Debug.LogWarning("[ExpAnimdataAnalyzer] hero data mismatch");
                return null;
            }

            var heroDic = new System.Collections.Generic.Dictionary<int, bool>();
            foreach (var hero in s_lastSavedData.heroes)
            {
                heroDic.Add(hero.heroId, hero.isGetExpNextBattle);
            }

            // 0 means no hero found yet. A second match aborts the check. For example, flags
            // {3:true, 5:true} before and {3:false, 5:true} now give hero 3.
            int heroId = 0;
            foreach (var hero in newData.heroes)
            {
                bool isGet;
                if (heroDic.TryGetValue(hero.heroId, out isGet))
                {
                    if (isGet && !hero.isGetExpNextBattle)
                    {
                        if (heroId != 0)
                        {
                            Debug.LogWarning("[ExpAnimdataAnalyzer] multiple hero changed");
                            return null;
                        }

                        heroId = hero.heroId;
                    }
                }
                else
                {
                    // A hero missing from the saved snapshot ends the check.
                    Debug.LogWarning("[ExpAnimdataAnalyzer] can't find hero in data: " + hero.heroId);
                    return null;
                }
            }

            if (heroId == 0)
            {
                return null;
            }

            return new HeroAnimData()
            {
                heroId = heroId,
                expDiff = diff,
            };
        }

        private static SavedData GenerateData(User u)
        {
            SavedData data;

            data = new SavedData();
            data.userId = u.playerData.id;
            data.userExp = u.exp;
            data.heroes = new SavedData.Hero[u.heroes.Length];
            for (int i = 0; i < u.heroes.Length; i++)
            {
                data.heroes[i].heroId = u.heroes[i].heroId;
                data.heroes[i].isGetExpNextBattle = u.heroes[i].isGetExpNextBattle;
            }

            return data;
        }

        private static bool IsHeroDailyExp(long diff, int heroDailyExp)
        {
            if (diff == heroDailyExp)
            {
                return true;
            }
            // For example, with daily exp 100, a diff of 115 gives an error of 0.15 and passes,
            // while a diff of 125 gives 0.25 and fails.
            float err = Mathf.Abs(diff - heroDailyExp) / (float)heroDailyExp;

            return err < CHANGE_LEAGUE_ERROR_COEF;
        }
    }
}
