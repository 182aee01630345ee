/*
 * A resource of kind cardAny that carries only a fixed amount.
 */
namespace CasualPoker.Model.Res
{
    public class CardAnyResource : Resource
    {
        public readonly int amount;

        public CardAnyResource(int amount) : base(EResource.cardAny)
        {
            this.amount = amount;
        }
    }
}
