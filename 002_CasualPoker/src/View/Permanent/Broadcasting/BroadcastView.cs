/*
 * Exposes a static entry point for starting a broadcast and keeps the active-broadcast controls in
 * step with the broadcast platform. Awake creates the platform and either registers this object as
 * the static instance and wires up the controls, or destroys it when broadcasting is unavailable.
 * Platform results and stop requests do not change the UI directly. Instead they set enabled to
 * true, and the next Update compares isBroadcasting with whether the controls are showing, shows
 * or hides them, and then disables itself again. Option and camera-visibility events from the
 * controls are forwarded to the platform.
 */
using UnityEngine;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Permanent.Broadcasting
{
	public class BroadcastView : MonoBehaviour
	{
		private static BroadcastView _sInstance;

		[SerializeField]
		protected ActiveBroadcastView _activeBroadcastView = null;

		private Camera _viewCamera;

		private IBroadcastPlatform _broadcastPlatform;


		/// <summary>
		/// False when no instance is registered or no platform exists, so callers can check it
		/// before calling StartBroadcast.
		/// </summary>
		public static bool isCanBroadcast
		{
			get
			{
				if (_sInstance == null || _sInstance._broadcastPlatform == null) return false;
				return _sInstance._broadcastPlatform.canBroadcast;
			}
		}

		public static void StartBroadcast()
		{
			if (!isCanBroadcast)
			{
				Debug.LogError("[BroadcastView] broadcast is not available");
				return;
			}

			// Reaching this line means isCanBroadcast was true, which requires _sInstance to be
			// set.
			_sInstance.TryStartBroadcast();
		}

		private void TryStartBroadcast()
		{
			if (_broadcastPlatform.isBroadcasting)
			{
				Debug.LogError("[BroadcastView] already broadcasting!");
				return;
			}
			
			// Passes the saved switch values. The outcome arrives later through BroadcastStarted.
			_broadcastPlatform.TryStartBroadcasting(_activeBroadcastView.microphoneEnabled, _activeBroadcastView.cameraEnabled);
		}

		private void Awake()
		{		
			// CreatePlatform returns a MockBroadcastPlatform, whose canBroadcast is false, so this
			// object is destroyed and the static instance stays unset.
			_broadcastPlatform = CreatePlatform();
			if (_broadcastPlatform.canBroadcast)
			{
				_sInstance = this;
				Init();
			}
			else
			{
				Destroy(gameObject);
			}

			// Update stays off until a start or stop sets enabled to true for a single check.
			enabled = false;
		}
		
		private void OnDestroy()
		{
			// Clears the static reference so isCanBroadcast reports false afterwards.
			if (_sInstance != null)
			{
				_sInstance = null;
			}
		}

		private void OnApplicationPause(bool isPaused)
		{
			// Stops an active broadcast when the app is paused and schedules the Update check that
			// hides the controls.
			if (isPaused && _broadcastPlatform != null && _broadcastPlatform.isBroadcasting)
			{
				_broadcastPlatform.StopBroadcasting();
				enabled = true;
			}
		}

		private void Update()
		{
			if (_broadcastPlatform != null && _broadcastPlatform.isBroadcasting)
			{
				// Showing the controls also applies the current camera-visibility state to the
				// platform preview.
				if (!_activeBroadcastView.gameObject.activeSelf)
				{
					_activeBroadcastView.gameObject.SetActive(true);
					OnCameraVisibilityUpdated();
				}
			}
			else if (_activeBroadcastView.gameObject.activeSelf)
			{
				// The stop notice appears only when the controls were showing, that is, when a
				// running broadcast has ended.
				PokerWinUtils.OpenInfoModalWindow(Locale.GetText("ET_BROADCAST_STOP_INFO"));
				_activeBroadcastView.gameObject.SetActive(false);
			}

			// Each request gets one check, because Update switches itself off every time it runs.
			enabled = false;
		}

		private void Init()
		{
			_broadcastPlatform.BroadcastStarted += OnBroadcastStarted;
			
			_activeBroadcastView.Init();
			// The controls stay hidden until a broadcast is actually running.
			_activeBroadcastView.gameObject.SetActive(false);
			_activeBroadcastView.MicrophoneOptionUpdated += OnMicrophoneOptionUpdated;
			_activeBroadcastView.CameraOptionUpdated += OnCameraOptionUpdated;
			_activeBroadcastView.CameraVisibilityUpdated += OnCameraVisibilityUpdated;
			_activeBroadcastView.StopBroadcastClick += OnStopBroadcastClick;
		}

		private void OnBroadcastStarted(bool success, string error)
		{
			if (!string.IsNullOrEmpty(error))
			{
				Debug.LogError("[BroadcastView] OnBroadcastResult error: " + error);
			}

			if (!success)
			{
				PokerWinUtils.OpenInfoModalWindow(Locale.GetText("ET_BROADCAST_START_ERROR"));
			}

			// Only a successful start schedules the Update that reveals the controls.
			enabled = success;
		}

		private void OnMicrophoneOptionUpdated()
		{
			_broadcastPlatform.microphoneEnabled = _activeBroadcastView.microphoneEnabled;
		}

		private void OnCameraOptionUpdated()
		{
			_broadcastPlatform.cameraEnabled = _activeBroadcastView.cameraEnabled;
		}

		private void OnCameraVisibilityUpdated()
		{
			if (_activeBroadcastView.isCameraVisible)
			{
				ShowCameraPreview();
			}
			else
			{
				_broadcastPlatform.HideCameraPreview();
			}
		}

		private void OnStopBroadcastClick()
		{
			_broadcastPlatform.StopBroadcasting();
			enabled = true;
		}

		private void ShowCameraPreview()
		{
			// The camera that renders this object's layer is looked up once and then cached.
			if (_viewCamera == null)
			{
				_viewCamera = NGUITools.FindCameraForLayer(gameObject.layer);
			}

			Vector3 screenPos = _viewCamera.WorldToScreenPoint(_activeBroadcastView.cameraPreviewWorldPos);
			// Rounds to whole pixels, e.g. a screen point of (120.4, 355.7) becomes (120, 356).
			int screenX = Mathf.RoundToInt(screenPos.x);
			int screenY = Mathf.RoundToInt(screenPos.y);
			_broadcastPlatform.ShowCameraPreviewAt(screenX, screenY);
		}

		private static IBroadcastPlatform CreatePlatform()
		{
			return new MockBroadcastPlatform();
		}
	}
}
