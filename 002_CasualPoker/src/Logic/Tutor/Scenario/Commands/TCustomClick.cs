/*
 * Adds the subclass's click transform to the show data as a clickable hint object before the base
 * start shows the step. TClickWidget then finishes on a click inside that transform.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Tutor.View;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public abstract class TCustomClick : TClickWidget
	{
		protected abstract Transform GetClickTransform();

		public TCustomClick(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void StartInternal()
		{
			var highlightedObjects = new List<TVShowData.HighlightedObject>(_showData.highlightedObjects);
			var clickTransform = GetClickTransform();
			// A null transform adds nothing, and the step shows only the configured highlights.
			if (clickTransform != null)
			{
				var hintObj = new TVShowData.HighlightedObject(clickTransform, true);
				hintObj.isHintObj = true;
				highlightedObjects.Add(hintObj);
			}

			_showData.highlightedObjects = highlightedObjects.ToArray();
			// Must come after the append, because the base start reads
			// _showData.highlightedObjects.
			base.StartInternal();
		}
	}
}
