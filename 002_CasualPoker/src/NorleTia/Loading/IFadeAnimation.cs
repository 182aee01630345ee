namespace NorleTia.Loading
{
    /// <summary>
    /// Covers the screen while loading (FadeIn) and uncovers it after (FadeOut).
    /// </summary>
    public interface IFadeAnimation
    {
        void FadeIn();
        void FadeOut();
        /// <summary>
        /// Stops any fade and returns to the uncovered state.
        /// </summary>
        void Terminate();
    }
}
