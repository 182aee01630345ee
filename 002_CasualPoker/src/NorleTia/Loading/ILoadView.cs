namespace NorleTia.Loading
{
    /// <summary>
    /// Shows a running loader's progress.
    /// </summary>
    public interface ILoadView
    {
        void ShowProgress(ILoader loader);
        void Hide();
    }
}
