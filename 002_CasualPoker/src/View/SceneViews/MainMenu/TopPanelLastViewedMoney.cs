/*
 * Keeps a private copy of the last money value shown. The first SetValue clones its argument,
 * later calls copy into that same copy, and Restart drops it.
 */
using CasualPoker.Model;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class TopPanelLastViewedMoney : IRestartListener
	{
		private ComplexMoneyData _money;
		public ComplexMoneyData money
		{
			get{ return _money; }
		}

		public void Restart()
		{
			_money = null;
		}

		public void SetValue(ComplexMoneyData md)
		{
			if(_money == null)
				_money = md.Clone();
			else
				_money.CopyFrom(md);
		}
	}
}
