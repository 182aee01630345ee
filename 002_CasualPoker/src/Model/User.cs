/*
 * Holds a player's record, hero list and extra counters, and raises events when the clan id or
 * experience changes. The counters arrive together as one AdditionalData value and are exposed
 * through read-only properties. Hero data replaces the whole list, except that a single hero
 * arriving after a list exists is merged into it.
 */
using System;
using System.Linq;
using CasualPoker.Model.Ability;

namespace CasualPoker.Model
{
    public class User
    {
        public struct AdditionalData
        {
            public int clanId;
            public long exp;
            public int battleCount;
            public int nameChangesCount;
            public int registerSince;
        }

        /// <summary>
        /// Starts zeroed, so the first SetAdditionalData with a nonzero clan id or exp fires the
        /// matching event, while zero values fire nothing.
        /// </summary>
        private AdditionalData _additionalData;

        public event Action ClanIdChanged;

        public event Action ExpChangedEvent;

        public PlayerData playerData { get; private set; }

        public UserHeroData[] heroes { get; private set; }

        public int battleCount => _additionalData.battleCount;

        public int nameChangesCount => _additionalData.nameChangesCount;

        public int clanId => _additionalData.clanId;

        public long exp => _additionalData.exp;

        public int registerSince => _additionalData.registerSince;

        /// <summary>
        /// Looks the hero up by playerData.heroId and gives null when that hero is not in heroes.
        /// heroes must be set through UpdateHeroData first, because GetHeroData reads
        /// heroes.Length.
        /// </summary>
        public UserHeroData currentHero => GetHeroData(playerData.heroId);

        public User(PlayerData playerData)
        {
            UpdatePlayerData(playerData);
        }

        public UserHeroData GetHeroData(int id)
        {
            for(int i = 0; i < heroes.Length; i++)
            {
                if(heroes[i].heroId == id)
                {
                    return heroes[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Plain counters are copied every time. Clan id and exp are compared first, so their
        /// events fire only on a real change, and only after the new value is stored.
        /// </summary>
        public void SetAdditionalData(AdditionalData ad)
        {
            _additionalData.battleCount = ad.battleCount;
            _additionalData.nameChangesCount = ad.nameChangesCount;
            _additionalData.registerSince = ad.registerSince;
            if(_additionalData.clanId != ad.clanId)
            {
                _additionalData.clanId = ad.clanId;
                ClanIdChanged.Fire();
            }
            if(_additionalData.exp != ad.exp)
            {
                _additionalData.exp = ad.exp;
                ExpChangedEvent.Fire();
            }
        }

        public void UpdatePlayerData(PlayerData pd)
        {
            playerData = pd;
        }

        public void UpdateHeroSelection(int heroId)
        {
            playerData.SetHeroId(heroId);
        }

        public void UpdateHeroData(UserHeroData[] heroes)
        {
            // A one-element array is merged into the existing list instead of replacing it. For
            // example, with heroes 1 and 2 stored, passing only hero 2 updates that entry and
            // keeps hero 1. With no list yet, or any other length, the array becomes the list by
            // reference.
            if(heroes.Length == 1 && this.heroes != null)
            {
                UpdateSingleHero(heroes[0]);
            }
            else
            {
                this.heroes = heroes;
            }
        }

        private void UpdateSingleHero(UserHeroData data)
        {
            if(heroes == null)
            {
                heroes = new UserHeroData[] { data };
            }
            else
            {
                // A hero not already in the list is appended to it.
                for(int i = 0; i < heroes.Length; i++)
                {
                    if(heroes[i].heroId == data.heroId)
                    {
                        // Replaces the entry in place and returns, so a matched hero is never
                        // appended.
                        heroes[i] = data;
                        return;
                    }
                }
                heroes = heroes.Concat(new[] { data }).ToArray();
            }
        }
    }
}
