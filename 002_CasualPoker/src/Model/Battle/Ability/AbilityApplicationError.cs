namespace CasualPoker.Model.Battle.Ability
{
    /// <summary>
    /// Why the server refused to apply an ability: its error code and the message to show.
    /// </summary>
    public class AbilityApplicationError
    {
        public readonly int code;
        public readonly string msg;

        public AbilityApplicationError(int code, string msg)
        {
            this.code = code;
            this.msg = msg;
        }
    }
}
