/*
 * Broadcast platform that reports broadcasting as unavailable and never active. Every action does
 * nothing and BroadcastStarted is never raised. Because canBroadcast is false, BroadcastView
 * destroys itself when it is given this platform.
 */
using System;

namespace CasualPoker.View.Permanent.Broadcasting
{
	public class MockBroadcastPlatform : IBroadcastPlatform
	{
		public bool canBroadcast
		{
			get { return false; }
		}

		public bool isBroadcasting
		{
			get { return false; }
		}

		public bool microphoneEnabled { get; set; }
		
		public bool cameraEnabled { get; set; }

		public event Action<bool, string> BroadcastStarted;

		public void TryStartBroadcasting(bool enableMicrophone, bool enableCamera)
		{
		}

		public void StopBroadcasting()
		{
		}

		public void ShowCameraPreviewAt(int screenX, int screenY)
		{
		}

		public void HideCameraPreview()
		{
		}
	}
}
