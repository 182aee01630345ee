namespace Scroll.Content
{
    /// <summary>
    /// Slot of a list whose rows differ in height; the manager places it by the heights above it.
    /// </summary>
    public class VariousHeightContentSlot : BaseContentSlot
    {
        public int height { get; set; }
    }
}
