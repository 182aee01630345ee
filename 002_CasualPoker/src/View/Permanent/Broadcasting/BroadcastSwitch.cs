/*
 * Switch that, on top of what its base switch does, shows one set of objects when enabled and
 * another set when disabled.
 */
using UnityEngine;
using CasualPoker.View.Common;

namespace CasualPoker.View.Permanent.Broadcasting
{
	public class BroadcastSwitch : ColorSwitchComponent 
	{	
		[SerializeField]
		protected GameObject[] _enabledObjects = null;

		[SerializeField]
		protected GameObject[] _disabledObjects = null;

		/// <summary>
		/// Runs the base update first. Then, when isEnabled is true, it activates _enabledObjects
		/// and deactivates _disabledObjects, and does the reverse when it is false.
		/// </summary>
		protected override void OnEnabledValueUpdated()
		{
			base.OnEnabledValueUpdated();
			
			foreach (var go in _enabledObjects)
			{
				go.SetActive(isEnabled);
			}

			foreach (var go in _disabledObjects)
			{
				go.SetActive(!isEnabled);
			}
		}
	}
}
