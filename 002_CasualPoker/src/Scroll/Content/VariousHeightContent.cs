namespace Scroll.Content
{
    /// <summary>
    /// Content whose height depends on its data; its slot takes that height in the list.
    /// </summary>
    public abstract class VariousHeightContent : BaseContent
    {
        public abstract int GetHeight();
    }
}
