/*
 * Broadcasting contract: capability and status flags, settable microphone and camera toggles,
 * start with initial toggles, stop, and a camera preview placed at screen coordinates.
 * BroadcastStarted reports a bool and a string.
 */
using System;

namespace CasualPoker.View.Permanent.Broadcasting
{
    public interface IBroadcastPlatform
    {
        event Action<bool, string> BroadcastStarted;
        bool canBroadcast { get; }
        bool isBroadcasting { get; }
        bool microphoneEnabled { get; set; }
        bool cameraEnabled { get; set; }
        void TryStartBroadcasting(bool enableMicrophone, bool enableCamera);
        void StopBroadcasting();
        void ShowCameraPreviewAt(int screenX, int screenY);
        void HideCameraPreview();
    }
}
