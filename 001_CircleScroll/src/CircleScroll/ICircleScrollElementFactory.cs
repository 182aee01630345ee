/*
 * Declares how scroll slots are made: CreateElement returns one ICircleScrollElement.
 */
namespace CircleScroll
{
    public interface ICircleScrollElementFactory
    {
        ICircleScrollElement CreateElement();
    }
}
