/*
 * One level marker. SetActive shows or hides the lit part and always stops the blink, so Blink has
 * to come after SetActive, as SetLevel calls them.
 */
using UnityEngine;

namespace CasualPoker.View.Clans.ClanCapsule {
	public class ClanCapsuleLevelElement : MonoBehaviour {
		[SerializeField]
		protected GameObject _activePart;
		[SerializeField]
		protected GameObject _blinkAnimationPart;

		public void SetActive(bool value) {
			_activePart.SetActive(value);
			_blinkAnimationPart.SetActive(false);
		}

		public void Blink() {
			_blinkAnimationPart.SetActive(true);
		}
	}
}
