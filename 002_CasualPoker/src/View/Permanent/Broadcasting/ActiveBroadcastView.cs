/*
 * Holds the on-screen controls shown during a broadcast: microphone and camera switches, a stop
 * button, and an animator that moves between the camera and settings views. Init restores both
 * switch states from PlayerPrefs and lifts its panels above the window layer. Switch changes are
 * saved to PlayerPrefs and then announced through events. Camera visibility changes are announced
 * only when the value really changes, and an owner reads the current values through the public
 * properties.
 */
using UnityEngine;
using System;
using CasualPoker.View.Common;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Permanent.Broadcasting
{
	public class ActiveBroadcastView : MonoBehaviour
	{
		private const string KEY_MICROPHONE = "broadcast_microphone";
		private const string KEY_CAMERA = "broadcast_camera";
		
		[SerializeField]
		protected Transform _cameraPosition;
		
		[SerializeField]
		protected SwitchComponent _microphoneSwitch;
		
		[SerializeField]
		protected SwitchComponent _cameraSwitch;
		
		[SerializeField]
		protected Animator _animator;
		
		[SerializeField]
		protected UIPanel[] _allPanels;

		private bool _microphoneEnabled;
		private bool _cameraEnabled;

		public event Action MicrophoneOptionUpdated;
		public event Action CameraOptionUpdated;
		public event Action CameraVisibilityUpdated;
		public event Action StopBroadcastClick;

		public bool cameraEnabled
		{
			get { return _cameraEnabled; }
		}

		public bool microphoneEnabled
		{
			get { return _microphoneEnabled; }
		}

		/// <summary>
		/// Starts false and is assigned only through SetIsCameraVisible.
		/// </summary>
		public bool isCameraVisible { get; private set; }

		public Vector3 cameraPreviewWorldPos
		{
			// World position of the marker where the camera preview should appear; the owner
			// converts it to screen pixels.
			get { return _cameraPosition.position; }
		}

		public void Init()
		{
			// A missing key defaults to 1, so both options start enabled on first run.
			_microphoneEnabled = PlayerPrefs.GetInt(KEY_MICROPHONE, 1) == 1;
			_cameraEnabled = PlayerPrefs.GetInt(KEY_CAMERA, 1) == 1;

			_microphoneSwitch.SetData(_microphoneEnabled, true);
			_microphoneSwitch.OnValueChange += OnMicrophoneValueChanged;

			_cameraSwitch.SetData(_cameraEnabled, true);
			_cameraSwitch.OnValueChange += OnCameraValueChanged;

			foreach (UIPanel panel in _allPanels)
			{
				// Raises each panel's sorting order above open windows so the controls stay on
				// top.
				PokerBaseWindow.SetPanelSortingOrderAboveWindows(panel);
			}
		}

		private void OnMicrophoneValueChanged(bool enabled)
		{
			// The flag is stored before the event fires, so listeners reading microphoneEnabled
			// see the new value.
			SetFlag(ref _microphoneEnabled, enabled, KEY_MICROPHONE);
			MicrophoneOptionUpdated.Fire();
		}

		private void OnCameraValueChanged(bool enabled)
		{
			SetFlag(ref _cameraEnabled, enabled, KEY_CAMERA);
			CameraOptionUpdated.Fire();
		}

		public void OnStopBroadcastClick()
		{
			StopBroadcastClick.Fire();
		}
		
		public void OnCameraViewClick()
		{
			_animator.SetTrigger("Camera");
		}

		public void OnSettingsViewClick()
		{
			_animator.SetTrigger("Setting");
		}

		/// <summary>
		/// Both visibility hooks go through SetIsCameraVisible, which ignores repeated values.
		/// </summary>
		private void OnAnimationCameraVisible()
		{
			SetIsCameraVisible(true);
		}

		private void OnAnimationCameraInvisible()
		{
			SetIsCameraVisible(false);
		}

		private void SetIsCameraVisible(bool value)
		{
			if (isCameraVisible == value) return;

			isCameraVisible = value;
			CameraVisibilityUpdated.Fire();
		}

		/// <summary>
		/// Writes and saves PlayerPrefs only when the value actually changes, storing it as 1 or 0.
		/// </summary>
		private static void SetFlag(ref bool curValue, bool newValue, string key)
		{
			if (curValue == newValue) return;

			curValue = newValue;
			
			PlayerPrefs.SetInt(key, curValue ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
