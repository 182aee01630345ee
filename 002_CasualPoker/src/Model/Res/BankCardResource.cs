/*
 * A resource of kind bankcard that carries a card name and an amount, both fixed at construction.
 */
namespace CasualPoker.Model.Res
{
    public class BankCardResource : Resource
    {
        public readonly int amount;
        public readonly string bankCardName;

        public BankCardResource(string bankCardName, int amount) : base(EResource.bankcard)
        {
            this.bankCardName = bankCardName;
            this.amount = amount;
        }
    }
}
