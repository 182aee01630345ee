/*
 * Base icon that registers with MainViewController's icon manager while enabled and named, and
 * unregisters when disabled. Renaming an active icon unregisters it under the old name and
 * registers it under the new one, so the manager can choose a different binder. If no name has
 * been set by Awake, _initialName is used.
 */
using UnityEngine;

namespace CasualPoker.View.UIIcons
{
	public abstract class UIIconBase : MonoBehaviour, IUIIcon
	{
		[SerializeField] protected string _initialName;
		private string _iconName;
		public string iconName
		{
			get{ return _iconName; }
		}

		public abstract string group { get; }

		public void SetIconName(string value)
		{
			// An unchanged name skips the unregister and register cycle.
			if (value != _iconName)
			{
				if (isActiveAndEnabled)
					OnDisable();
				_iconName = value;
				if (isActiveAndEnabled)
					OnEnable();
			}
		}

		protected virtual void Awake()
		{
			if (string.IsNullOrEmpty(_iconName))
				SetIconName(_initialName);
		}

		private void OnEnable()
		{
			var manager = MainViewController.instance.icons;
			// Empty names are never registered, so a cleared name leaves the icon unbound.
			if (!string.IsNullOrEmpty(_iconName) && manager != null)
				manager.Register(this);
		}

		private void OnDisable()
		{
			var manager = MainViewController.instance.icons;
			if (manager != null)
				manager.Unregister(this);
		}

		public abstract void SetIconVisible(bool value);
	}
}
