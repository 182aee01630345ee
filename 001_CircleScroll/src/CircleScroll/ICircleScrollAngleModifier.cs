namespace CircleScroll
{
    /// <summary>
    /// Reshapes an element's progress along the arc (-1..1) before it becomes an angle.
    /// </summary>
    public interface ICircleScrollAngleModifier
    {
        float ModifyAngleProgress(float progress);
    }
}
