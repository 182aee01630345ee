/*
 * A resource of kind money that wraps one MoneyData value. ToString prints it in a form such as
 * "[Money] soft=100".
 */
namespace CasualPoker.Model.Res
{
    public class MoneyResource : Resource
    {
        public readonly MoneyData money;

        public MoneyResource(MoneyData money) : base(EResource.money)
        {
            this.money = money;
        }

        public override string ToString()
        {
            return string.Format("[Money] {0}", money);
        }
    }
}
