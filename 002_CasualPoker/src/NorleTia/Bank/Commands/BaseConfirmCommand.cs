namespace NorleTia.Bank.Commands
{
    /// <summary>
    /// Confirms one paid purchase. Run starts it; the subclass ends it once with Succeed or Fail.
    /// Clear runs when the command ends, or when the bank drops it unfinished.
    /// </summary>
    public abstract class BaseConfirmCommand
    {
        private readonly BankCommandContext _context;
        protected readonly PurchaseResult _purchaseResult;
        private bool _isFinished;

        protected BaseConfirmCommand(BankCommandContext context, PurchaseResult purchaseResult)
        {
            _context = context;
            _purchaseResult = purchaseResult;
        }

        public PurchaseResult purchaseResult
        {
            get { return _purchaseResult; }
        }

        public abstract void Run();

        /// <summary>
        /// Undoes what Run set up (listeners and the like).
        /// </summary>
        protected virtual void Clear()
        {
        }

        /// <summary>
        /// The purchase is confirmed and may be consumed in the store.
        /// </summary>
        protected void Succeed()
        {
            Finish(true);
        }

        /// <summary>
        /// The purchase was not confirmed; it stays unconsumed in the store.
        /// </summary>
        protected void Fail()
        {
            Finish(false);
        }

        internal void Cancel()
        {
            if (_isFinished)
            {
                return;
            }

            _isFinished = true;
            Clear();
        }

        private void Finish(bool succeeded)
        {
            if (_isFinished)
            {
                return;
            }

            _isFinished = true;
            Clear();
            _context.OnFinished(this, succeeded);
        }
    }
}
