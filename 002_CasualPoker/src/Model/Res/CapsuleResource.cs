/*
 * A resource of kind capsule, identified only by its capsule type id, which ToString prints in a
 * bracketed form.
 */
namespace CasualPoker.Model.Res
{
    public class CapsuleResource : Resource
    {
        public readonly int capsuleTypeId;

        public CapsuleResource(int capsuleTypeId) : base(EResource.capsule)
        {
            this.capsuleTypeId = capsuleTypeId;
        }

        public override string ToString()
        {
            return string.Format("[Capsule] capsuleTypeId: {0}", this.capsuleTypeId);
        }
    }
}
