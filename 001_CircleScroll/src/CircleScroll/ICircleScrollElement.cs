namespace CircleScroll
{
    /// <summary>
    /// One reusable slot of the scroll, placed by the controller.
    /// </summary>
    public interface ICircleScrollElement
    {
        void SetDataAndShow(ICircleScrollData data);
        void ClearDataAndHide();

        void SetAlpha(float value);

        /// <summary>
        /// -1..1 along the arc, 0 at the centre.
        /// </summary>
        void SetPosInScroll(float value);

        /// <summary>
        /// 1 at the centre, 0 at the edge.
        /// </summary>
        void SetPerspectiveScale(float value);

        /// <summary>
        /// Higher draws on top.
        /// </summary>
        void SetDepth(int value);
    }
}
