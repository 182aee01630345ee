/*
 * Result a handler returns after reacting to the device back key.
 */
namespace View.Permanent.BackButton
{
    public enum EBackButtonResult
    {
        /// <summary>
        /// The next handler in priority order is asked.
        /// </summary>
        NotHandled,
        Handled
    }
}
