namespace NorleTia.Social
{
    /// <summary>
    /// A reminder to friends. The game sends no reminders, so no field of it is read.
    /// </summary>
    public class RemainderData
    {
    }
}
