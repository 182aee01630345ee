/*
 * Switch that tints its back widget with the enabled or disabled color each time the base class
 * reports an update of the enabled value.
 */
using UnityEngine;

namespace CasualPoker.View.Common {
	public class ColorSwitchComponent : SwitchComponent {
		[SerializeField] protected UIWidget _back;
		[SerializeField] protected Color _enabledBackColor;
		[SerializeField] protected Color _disabledBackColor;

		protected override void OnEnabledValueUpdated() {
			_back.color = isEnabled ? _enabledBackColor : _disabledBackColor;
		}
	}
}
