/*
 * Broadcast platform for editor testing. It always claims that broadcasting is possible, succeeds
 * at random when started, and only logs the preview calls.
 */
using UnityEngine;
using System;

namespace CasualPoker.View.Permanent.Broadcasting
{
	public class EditorTestBroadcastPlatform : IBroadcastPlatform
	{
        private bool _isBroadcasting;

		public bool canBroadcast
		{
			get { return true; }
		}
		
		public bool isBroadcasting
		{
			get { return _isBroadcasting; }
		}

		public bool microphoneEnabled { get; set; }
		
		public bool cameraEnabled { get; set; }

		public event Action<bool, string> BroadcastStarted;

		public void TryStartBroadcasting(bool enableMicrophone, bool enableCamera)
		{
			microphoneEnabled = enableMicrophone;
			// Random.value lies in [0, 1], so roughly half of the attempts succeed.
			bool isSuccess = UnityEngine.Random.value > 0.5f;
            _isBroadcasting = isSuccess;
            // BroadcastStarted is raised synchronously inside this call, with no error text.
            BroadcastStarted.Fire(isSuccess, null);
		}
		
		public void StopBroadcasting()
		{
		    // Stopping only clears the flag and raises no event.
		    _isBroadcasting = false;
		}

		public void ShowCameraPreviewAt(int screenX, int screenY)
		{
			Debug.LogWarningFormat("[ShowCameraPreviewAt] {0}, {1}", screenX, screenY);
		}

		public void HideCameraPreview()
		{
			Debug.LogWarning("[HideCameraPreview]");
		}
    }
}
