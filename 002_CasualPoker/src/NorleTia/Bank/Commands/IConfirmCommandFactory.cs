namespace NorleTia.Bank.Commands
{
    /// <summary>
    /// Makes the command that confirms one paid purchase (e.g. with the game server).
    /// </summary>
    public interface IConfirmCommandFactory
    {
        BaseConfirmCommand Create(BankCommandContext context, PurchaseResult result);
    }
}
