namespace CircleScroll
{
    /// <summary>
    /// The payload of one scroll item; elements cast it to their own data type.
    /// </summary>
    public interface ICircleScrollData
    {
    }
}
