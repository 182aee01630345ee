using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.ExpAnimation
{
	/// <summary>
	/// A hero view that shows experience and can hold its display while experience flies to it.
	/// </summary>
	public interface IExpAnimHero
	{
		Transform GetTransfrorm();

		void LockExpShowing();

		void UnlockExpShowing();
	}
}
