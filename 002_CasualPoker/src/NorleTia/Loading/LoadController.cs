namespace NorleTia.Loading
{
    /// <summary>
    /// Runs a loader behind the loading screen: covers the screen, shows the progress and starts
    /// the loader; when it finishes, hides the progress and uncovers the screen. A loader started
    /// while another runs replaces it, and the screen stays covered in between.
    /// </summary>
    public class LoadController
    {
        private readonly IFadeAnimation _fade;
        private readonly ILoadView _view;
        private ILoader _loader;

        public LoadController(IFadeAnimation fade, ILoadView view)
        {
            _fade = fade;
            _view = view;
        }

        public void StartLoading(ILoader loader)
        {
            bool covered = _loader != null;
            Detach();
            _loader = loader;
            if (!covered)
            {
                _fade.FadeIn();
            }
            _view.ShowProgress(loader);
            // Subscribed first: the loader may finish inside StartLoad.
            loader.OnLoaded += LoadedHandler;
            loader.StartLoad();
        }

        /// <summary>
        /// Drops the running loader (its owner disposes it) and clears the loading screen at once.
        /// </summary>
        public void Reset()
        {
            Detach();
            _view.Hide();
            _fade.Terminate();
        }

        private void LoadedHandler(ILoader loader)
        {
            loader.OnLoaded -= LoadedHandler;
            // The loader's owner may already have started the next one from the same event.
            if (loader != _loader)
            {
                return;
            }
            _loader = null;
            _view.Hide();
            _fade.FadeOut();
        }

        private void Detach()
        {
            if (_loader != null)
            {
                _loader.OnLoaded -= LoadedHandler;
                _loader = null;
            }
        }
    }
}
