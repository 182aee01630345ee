using System;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// How the bundle manager reports its requests and treats their errors. An error handler that
    /// returns true asks for another try after GetSecondsToWaitBeforeNextTry seconds; false gives
    /// up.
    /// </summary>
    public interface IErrorHandlingPolicy
    {
        void OnBeginRequest(string url);
        void OnEndRequest(string url, string errorOrNull);
        void OnRequestProgress(string url, float progress);

        float GetSecondsToWaitBeforeNextTry();

        bool OnBundleDownloadError(string url, string error);
        bool OnManifestDownloadError(string url, string error);
        bool OnManifestFileEmpty(string url);
        bool OnManifestParseError(string url, string text, Exception parseError);
        bool OnManifestDeserializationError(string url, string text, Exception deserializeError);

        void OnInitSuccess();
    }
}
