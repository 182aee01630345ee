namespace CasualPoker.View.UIIcons
{
	/// <summary>
	/// Shows icons of one group; namesFilter lists the icon names it can show, null for all.
	/// </summary>
	public interface IUIIconBinder
	{
		string group { get; }

		string[] namesFilter { get; }

		void Bind(IUIIcon icon);

		void Unbind(IUIIcon icon);
	}
}
