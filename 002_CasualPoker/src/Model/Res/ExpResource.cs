/*
 * A resource of kind exp that carries a 64-bit experience amount.
 */
namespace CasualPoker.Model.Res
{
    public class ExpResource : Resource
    {
        public readonly long amount;

        public ExpResource(long amount) : base(EResource.exp)
        {
            this.amount = amount;
        }
    }
}
