namespace View.Permanent.BackButton
{
    /// <summary>
    /// Reacts to the device back key; BackButtonController asks handlers in priority order until
    /// one reports Handled.
    /// </summary>
    public interface IBackButtonHandler
    {
        EBackButtonResult Handle();
    }
}
