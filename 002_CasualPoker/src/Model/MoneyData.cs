/*
 * Holds an immutable amount of one currency kind, with factory helpers, a text form and value
 * equality over both fields. Other model types carry it, such as the money resource.
 */
namespace CasualPoker.Model
{
    public struct MoneyData
    {
        public static readonly MoneyData empty = new MoneyData(0, EType.soft);

        public readonly int value;
        public readonly EType type;

        public MoneyData(int value, EType type)
        {
            this.value = value;
            this.type = type;
        }

        // Конструкторы
        public static MoneyData Dust(int value) => new MoneyData(value, EType.dust);
        public static MoneyData Soft(int value) => new MoneyData(value, EType.soft);

        /// <summary>
        /// True only for zero soft money, which is what empty holds; Dust(0) is not null because
        /// its kind differs.
        /// </summary>
        public bool IsNull() => value == MoneyData.empty.value && type == MoneyData.empty.type;

        public override string ToString()
        {
            return string.Format("{0}={1}", type, value);
        }

        public override bool Equals(object obj)
        {
            if(obj is MoneyData)
            {
                var that = (MoneyData)obj;
                return that.type == type && that.value == value;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The soft kind is 0, so a soft amount hashes to its own value; other kinds XOR in
            // their enum value times a fixed multiplier, so equal amounts of different kinds
            // usually hash differently.
            return value ^ ((int)type * 7873);
        }

        public enum EType
        {
            soft,
            dust,
            real,
        }
    }
}
