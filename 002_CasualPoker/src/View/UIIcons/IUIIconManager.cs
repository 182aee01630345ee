namespace CasualPoker.View.UIIcons
{
	/// <summary>
	/// Keeps icons bound to binders while both are registered.
	/// </summary>
	public interface IUIIconManager
	{
		void Register(IUIIcon icon);

		void Unregister(IUIIcon icon);

		void Register(IUIIconBinder binder);

		void Unregister(IUIIconBinder binder);
	}
}
