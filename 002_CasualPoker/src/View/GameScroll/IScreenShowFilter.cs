/*
 * Decides by screen name whether that screen should be shown.
 */
namespace CasualPoker.View.GameScroll
{
	public interface IScreenShowFilter
	{
		bool IsNeedToShow(string screenName);
	}
}
