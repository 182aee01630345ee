using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	/// <summary>
	/// Finishes the step when the clicked object lies under any highlighted object.
	/// </summary>
	public class TClickWidget : TBaseClick
	{
		public TClickWidget(TutorContext context, ProxyObject data) : base(context, data) {}

		protected override void HandleClick(GameObject go)
		{
			// find is clicked transform in the highlighted Objects

			var clickedTransform = go.transform;

			foreach (var obj in _showData.highlightedObjects)
			{
				// IsChildOf is also true for the object itself. The first match finishes
				// the step, so FinishClickCommand is called only once.
				if (clickedTransform.IsChildOf(obj.GetObject()))
				{
					FinishClickCommand();
					return;
				}
			}
		}
	}
}
