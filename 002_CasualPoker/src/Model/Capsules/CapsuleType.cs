/*
 * Immutable description of a capsule kind: its id, category, type and title strings, buy price,
 * unlock time and minimum soft money. Content gives an item count and a rarity range from
 * rarityLow to rarityHigh. Guarantee pairs a capsule count with a rarity.
 */
namespace CasualPoker.Model.Capsules
{
    public class CapsuleType
    {
        /// <summary>
        /// The numbers are set explicitly, so reordering the names does not shift the stored
        /// values; undefined is 0 and is the default.
        /// </summary>
        public enum ECategory
        {
            undefined = 0,
            time = 1,
            battle = 2,
            buy = 3,
            tutorial = 4,
            buyHard = 5,
            gacha = 6,
            daily = 7,
            update = 8,
            clan = 9,
            road = 10,
            league = 11
        }

        /// <summary>
        /// A struct, so copies are independent; a default instance has count 0 and both rarities
        /// Undefined.
        /// </summary>
        public struct Content
        {
            public int count;
            public EProbabilityRarity rarityLow;
            public EProbabilityRarity rarityHigh;

            public Content(int count, EProbabilityRarity rarityLow, EProbabilityRarity rarityHigh)
            {
                this.count = count;
                this.rarityLow = rarityLow;
                this.rarityHigh = rarityHigh;
            }
        }

        /// <summary>
        /// A class, so the guarantee field can be null, unlike content.
        /// </summary>
        public class Guarantee
        {
            public int capsulesCount;
            public EProbabilityRarity rarity;

            public Guarantee(int capsulesCount, EProbabilityRarity rarity)
            {
                this.capsulesCount = capsulesCount;
                this.rarity = rarity;
            }
        }

        // VERY IMPORTANT PLACE, DO NOT CHANGE ENUM VALUES BECAUSE OF SERVER-SIDE DEPENDENCY
        public enum EProbabilityRarity
        {
            /// <summary>
            /// As the first member, it is the default for an unset rarity.
            /// </summary>
            Undefined,
            Normal,
            Uncommon,
            Rare,
            RarePlus,
            Epic,
            EpicPlus,
            Legendary
        }

        public readonly int id;
        public readonly ECategory category;
        public readonly string type;
        public readonly string title;
        public readonly MoneyData buyPrice;

        public readonly int unlockTime;

        public readonly Content content;
        public readonly Guarantee guarantee;

        public readonly int moneySoftMin;

        public CapsuleType(int id, ECategory category, string type, string title, MoneyData buyPrice, Content content, Guarantee guarantee,
                           int unlockTime, int moneySoftMin)
        {
            this.id = id;
            this.category = category;
            this.type = type;
            this.title = title;
            this.buyPrice = buyPrice;

            this.content = content;
            this.guarantee = guarantee;

            this.unlockTime = unlockTime;

            this.moneySoftMin = moneySoftMin;
        }

        /// <summary>
        /// Joins id and title with an underscore; for example, id 12 and title Gold give 12_Gold.
        /// </summary>
        public override string ToString()
        {
            return $"{id}_{title}";
        }
    }
}
