/*
 * Base for the resource kinds. It stores only the kind tag, and EMPTY_ARR is a shared zero-length
 * array.
 */
namespace CasualPoker.Model.Res
{
    public class Resource
    {
        public static readonly Resource[] EMPTY_ARR = new Resource[0];

        public readonly EResource res;

        public Resource(EResource res)
        {
            this.res = res;
        }
    }
}
