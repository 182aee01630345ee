/*
 * Base for tutor steps that show a hint and wait for a click. Parse reads the show data and
 * options. StartInternal merges extra highlighted objects into _showData, shows the step, listens
 * to UICamera.onClick and may start a timeout. A click reaches the subclass's HandleClick only
 * after the minimum show time has passed. The subclass or the timeout then calls
 * FinishClickCommand, which stops listening and finishes either at once or after the view's hide
 * animation.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Tutor.View;
using CasualPoker.View;
using CasualPoker.View.SceneViews.MainMenu;
using Logic.Tutor.Scenario.Commands;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public abstract class TBaseClick : TCommand
	{
		protected TVShowData _showData;
		private bool _dontHideView;
		private float _timeout;
		private float _minShowTime;
		/// <summary>
		/// Time.time before which clicks are ignored; for example, minShowTime 0.5 started at time
		/// 10 gives 10.5.
		/// </summary>
		private float _ignoreClickTimeMark;
		private TCustomHighlightedObject[] _customHighlightedObjects;

		protected abstract void HandleClick(GameObject go);

		public TBaseClick(TutorContext context, ProxyObject data) : base(context, data) {}

		protected override void Parse(ProxyObject data)
		{
			base.Parse(data);
			_showData = data["showData"].Make<TVShowData>();
			_dontHideView = CommonParseUtils.GetValueSave<bool>(data, "dontHideView");
			_timeout = CommonParseUtils.GetValueSave<float>(data, "timeout");
			_minShowTime = CommonParseUtils.GetValueSave<float>(data, "minShowTime");

			ProxyArray ph = CommonParseUtils.GetSave(data, "customHighlightedObjects") as ProxyArray;
			_customHighlightedObjects = TCustomHighlightedObject.Parse(ph);
		}

		protected override void StartInternal()
		{
			// delay click handling after minimal show time
			_ignoreClickTimeMark = _minShowTime + Time.time;

			// add transforms from hook function for highlight objects
			var highlightedObjects = new System.Collections.Generic.List<TVShowData.HighlightedObject>(_showData.highlightedObjects);
			// These come from the subclass hook and are added as non-clickable highlights.
			var transforms = GetHighlightTransforms();
			if (transforms != null && transforms.Length > 0 )
			{
				foreach (var transform in transforms)
				{
					highlightedObjects.Add(new TVShowData.HighlightedObject(transform, false));
				}
			}

			// add transforms from commands
			if (_customHighlightedObjects != null && _customHighlightedObjects.Length > 0)
			{
				foreach (var customHighlightedObject in _customHighlightedObjects)
				{
					// A null result, such as for an unknown name, adds nothing.
					TVShowData.HighlightedObject[] highlightedObjectsArr = customHighlightedObject.TryToCreateHighlightedObject(_context.mainController);
					if (highlightedObjectsArr == null) continue;
					highlightedObjects.AddRange(highlightedObjectsArr);
				}
			}

			// Replaces the show data's array, so the view receives the highlights from all three
			// sources.
			_showData.highlightedObjects = highlightedObjects.ToArray();

			_context.view.ShowStep(_showData);
			UICamera.onClick += HandleClickInternal;

			// A timeout of 0 or less sets no timer; otherwise the step finishes as if it had been
			// clicked.
			if (_timeout > 0f)
			{
				Timer.instance.AddDelayCall(OnTimeOut, _timeout);
			}
		}

		protected override void ClearAll()
		{
			// Removes the timer, the click handler and the hide subscription, so a stopped step
			// cannot call Finish later.
			Timer.instance.Remove(OnTimeOut);
			UICamera.onClick -= HandleClickInternal;
			_context.view.OnAnimHideComplete -= OnAnimHideComplete;
		}

		protected virtual Transform[] GetHighlightTransforms()
		{
			return null;
		}

		protected void FinishClickCommand()
		{
			Timer.instance.Remove(OnTimeOut);
			UICamera.onClick -= HandleClickInternal;

			// With dontHideView the step finishes now; otherwise Finish waits for the view's hide
			// animation.
			if (_dontHideView)
			{
				_context.view.HideInstantPart();
				Finish();
			}
			else
			{
				_context.view.OnAnimHideComplete += OnAnimHideComplete;
				_context.view.HideStep();
			}
		}

		private void HandleClickInternal(GameObject go)
		{
			// ignore clicks during minimal show time
			if (Time.time < _ignoreClickTimeMark)
			{
				Debug.LogWarningFormat("[TBackClick] ignore clicks: {0}", (_ignoreClickTimeMark - Time.time));
				return;
			}

			HandleClick(go);
		}

		private void OnTimeOut()
		{
			FinishClickCommand();
		}

		private void OnAnimHideComplete()
		{
			Finish();
		}

		/// <summary>
		/// Registers the types read by Make&lt;TVShowData&gt; with TinyJSON's AOT support.
		/// </summary>
		protected static void FixAOTCompilation()
		{
			JSON.SupportTypeForAOT<TVShowData>();
			JSON.SupportTypeForAOT<TVShowData.HighlightedObject>();
			JSON.SupportTypeForAOT<TVShowData.EHintType>();
			JSON.SupportTypeForAOT<Vector2>();
			JSON.SupportTypeForAOT<TVShowData.BalloonObject>();
		}
	}
}
