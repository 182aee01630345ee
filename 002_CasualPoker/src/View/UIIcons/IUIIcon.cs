namespace CasualPoker.View.UIIcons
{
	/// <summary>
	/// An icon shown by whichever binder of its group can show its name.
	/// </summary>
	public interface IUIIcon
	{
		string group { get; }

		string iconName { get; }

		void SetIconVisible(bool value);
	}
}
