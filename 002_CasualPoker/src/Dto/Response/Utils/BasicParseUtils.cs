using CasualPoker.Dto.Response.Clans;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Res;
using TinyJSON;

namespace CasualPoker.Dto.Response.Utils
{
    /// <summary>
    /// Parsers for the small value objects that many replies share: money, prices, rewards and
    /// players. Wire forms:
    /// money and use price {"type": "soft"|"dust"|"real" (or "mana"|"stack"), "value": n};
    /// reward {"res": kind, ...} where money carries the money fields, capsule "capsuleId",
    /// card "abilityId", "heroId", "dustCount", cardType "rarity", "amount", cardAny and exp
    /// "amount", bankcard "bankcard", "amount";
    /// player {"id", "name", "token", "heroId", "isPlaying", "isTester", "avatarUrl", "clan"};
    /// status {"isOnline", "isPlaying", "sinceLastAction"}.
    /// </summary>
    public static class BasicParseUtils
    {
        private const string TYPE_KEY = "type";
        private const string VALUE_KEY = "value";
        private const string RES_KEY = "res";
        private const string AMOUNT_KEY = "amount";

        /// <summary>
        /// A missing object gives MoneyData.empty.
        /// </summary>
        public static MoneyData ParseMoney(this ProxyObject json)
        {
            if (json == null)
            {
                return MoneyData.empty;
            }
            return new MoneyData(json.GetValueSave<int>(VALUE_KEY), json.GetValueSave<MoneyData.EType>(TYPE_KEY));
        }

        /// <summary>
        /// A missing object gives AbilityUsePrice.NULL.
        /// </summary>
        public static AbilityUsePrice ParseUsePrice(ProxyObject json)
        {
            if (json == null)
            {
                return AbilityUsePrice.NULL;
            }
            return new AbilityUsePrice(json.GetValueSave<int>(VALUE_KEY), json.GetValueSave<AbilityUsePrice.EType>(TYPE_KEY));
        }

        /// <summary>
        /// A missing object gives null; an unknown kind gives a plain Resource of that kind.
        /// </summary>
        public static Resource ParseResource(ProxyObject json)
        {
            if (json == null)
            {
                return null;
            }

            EResource kind = json.GetValueSave<EResource>(RES_KEY);
            switch (kind)
            {
                case EResource.money:
                    return new MoneyResource(json.ParseMoney());
                case EResource.capsule:
                    return new CapsuleResource(json.GetValueSave<int>("capsuleId"));
                case EResource.card:
                    return new CardResource(json.GetValueSave<string>("abilityId"), json.GetValueSave<int>("heroId"),
                        json.GetValueSave<int>("dustCount"));
                case EResource.cardType:
                    return new CardTypeResource(json.GetValueSave<ERarity>("rarity"), json.GetValueSave<int>(AMOUNT_KEY));
                case EResource.cardAny:
                    return new CardAnyResource(json.GetValueSave<int>(AMOUNT_KEY));
                case EResource.exp:
                    return new ExpResource(json.GetValueSave<long>(AMOUNT_KEY));
                case EResource.bankcard:
                    return new BankCardResource(json.GetValueSave<string>("bankcard"), json.GetValueSave<int>(AMOUNT_KEY));
                default:
                    return new Resource(kind);
            }
        }

        /// <summary>
        /// A missing array gives the shared Resource.EMPTY_ARR; entries that are not objects are
        /// left null.
        /// </summary>
        public static Resource[] ParseResources(this ProxyArray json)
        {
            if (json == null)
            {
                return Resource.EMPTY_ARR;
            }
            var result = new Resource[json.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = ParseResource(json[i] as ProxyObject);
            }
            return result;
        }

        /// <summary>
        /// "id" and "name" are required; the rest default when missing.
        /// </summary>
        public static PlayerData ParsePlayer(this ProxyObject json)
        {
            var player = new PlayerData(
                json["id"].AsInt(),
                (string)json["name"],
                json.GetValueSave<string>("token"),
                json.GetValueSave<int>("heroId"),
                json.GetValueSave<bool>("isPlaying"),
                json.GetValueSave<bool>("isTester"));
            FillBasePlayer(player, json);
            return player;
        }

        /// <summary>
        /// Sets the avatar and the clan that every kind of player record may carry.
        /// </summary>
        internal static void FillBasePlayer(BasePlayerData player, ProxyObject json)
        {
            player.avatarUrl = json.GetValueSave<string>("avatarUrl");
            player.clan = ClanParseUtils.TryParseClanPlayerInfo(json);
        }

        /// <summary>
        /// Gives the shared PlayerStatus.NULL when the object is missing or carries none of the
        /// status fields.
        /// </summary>
        public static PlayerStatus TryParsePlayerStatus(ProxyObject json)
        {
            if (json == null || !(json.Contains("isOnline") || json.Contains("isPlaying") || json.Contains("sinceLastAction")))
            {
                return PlayerStatus.NULL;
            }
            return new PlayerStatus
            {
                isOnline = json.GetValueSave<bool>("isOnline"),
                isPlaying = json.GetValueSave<bool>("isPlaying"),
                sinceLastAction = json.GetValueSave<int>("sinceLastAction")
            };
        }
    }
}
