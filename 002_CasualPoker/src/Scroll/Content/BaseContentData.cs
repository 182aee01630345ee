namespace Scroll.Content
{
    /// <summary>
    /// Data of one row of a content scroll; each list subclasses it with its own fields.
    /// </summary>
    public class BaseContentData
    {
    }
}
