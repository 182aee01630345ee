using System;

namespace NorleTia.Bank.Commands
{
    /// <summary>
    /// Links a confirm command to the bank that runs it: the bank learns here how the command
    /// finished (true for success).
    /// </summary>
    public class BankCommandContext
    {
        private readonly Action<BaseConfirmCommand, bool> _onFinished;

        public BankCommandContext(Action<BaseConfirmCommand, bool> onFinished)
        {
            _onFinished = onFinished;
        }

        internal void OnFinished(BaseConfirmCommand command, bool succeeded)
        {
            _onFinished.Fire(command, succeeded);
        }
    }
}
