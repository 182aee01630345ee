/*
 * Clicking clears a hidden text input and selects it so the player can type. A non-empty submitted
 * text is raised through SendMessageEvent. Start attaches the submit handler with
 * EventDelegate.Set, which replaces any handlers already on onSubmit.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanChat {
	public class ClanChatMessageButton : MonoBehaviour {
		[SerializeField]
		protected UIInput _hiddenInput;

		public event Action<string> SendMessageEvent;

		private void Start() {
			EventDelegate.Set(_hiddenInput.onSubmit, OnSubmit);
		}

		[UsedImplicitly]
		private void OnClick() {
			_hiddenInput.value = string.Empty;
			UICamera.selectedObject = _hiddenInput.gameObject;
		}

		private void OnSubmit() {
			if (_hiddenInput.value.Length > 0) {
				SendMessageEvent.Fire(_hiddenInput.value);
			}
		}
	}
}
