namespace CasualPoker.Dto.Response
{
    /// <summary>
    /// How a list in a reply relates to what the client holds: "all" replaces the whole list,
    /// "partial" updates only the entries it carries.
    /// </summary>
    public enum EListType
    {
        all,
        partial
    }
}
