namespace CasualPoker.View.SceneViews.MainMenu.ExpAnimation
{
	/// <summary>
	/// Gives the hero view of a hero id for the experience animation.
	/// </summary>
	public interface IExpAnimHeroes
	{
		IExpAnimHero GetHero(int heroId);
	}
}
