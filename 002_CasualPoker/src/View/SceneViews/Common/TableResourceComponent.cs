/*
 * Keeps the parent UITable laid out by repositioning it on enable and after each content update.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Common
{
	public class TableResourceComponent : ResourceComponent
	{
		public UITable table;

		protected void OnEnable()
		{
			table.repositionNow = true;
		}

		protected override void OnViewUpdated()
		{
			base.OnViewUpdated();

			table.Reposition();
		}
	}
}
