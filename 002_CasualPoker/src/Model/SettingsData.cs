/*
 * Plain mutable container for settings: per-hero tutorial ability swaps, name change limits, a
 * support URL, clan settings, an offer deadline and a game count. The nested structs are value
 * types, so a copy read from a field does not change the stored one.
 */
using System;
using CasualPoker.Model.Clans;

namespace CasualPoker.Model
{
    public class SettingsData
    {
        public TutorialAbilityInfo[] tutorialAbilityInfos;
        public NameChangeSettings nameChangeSettings;
        public string supportUrl;
        public ClanSettings clanSettings;
        public DateTime dayNextTime; // Время до которого действует закрытое стартовое предложение
        public int countGamesOfferOtherHero; // Предлагать новому игроку взять нового героя

        public struct NameChangeSettings
        {
            public int changesMax;
            public int battleCountChangeName;
        }

        public struct TutorialAbilityInfo
        {
            public int heroId;
            public string fromAbility;
            public string toAbility;
        }
    }
}
