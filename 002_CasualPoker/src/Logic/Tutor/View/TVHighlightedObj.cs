/*
 * Lifts a UI object out of its place for a tutorial highlight by moving it under another parent
 * and layer, then puts it back on Restore. The constructor records the original parent and layer
 * before changing them. Restore is what undoes the move, so each Highlight needs one Restore call.
 */
using UnityEngine;

namespace CasualPoker.Logic.Tutor.View
{
	public class TVHighlightedObj
	{
		private readonly Transform _obj;
		private readonly GameObject _objGO;
		private readonly Transform _parent;
		private readonly int _layer;

		private readonly UIDragScrollView _dragScrollView;

		
		private TVHighlightedObj(Transform obj, Transform newParent, int newLayer, bool disableDragScrollView)
		{
			_obj = obj;
			_objGO = obj.gameObject;
			_parent = _obj.parent;
			_layer = _objGO.layer;

			if (disableDragScrollView)
			{
				// Only a drag-scroll component found here is re-enabled by Restore.
				_dragScrollView = _objGO.GetComponentInChildren<UIDragScrollView>();
				if (_dragScrollView != null) {
					_dragScrollView.enabled = false;
				}
			}

			GameObjectUtils.SetLayerRecursively(_obj, newLayer);
			_obj.SetParent(newParent);
			NGUITools.MarkParentAsChanged(_objGO);
		}


		public static TVHighlightedObj Highlight(Transform obj, Transform newParent, int newLayer, bool disableDragScrollView)
		{
			return new TVHighlightedObj(obj, newParent, newLayer, disableDragScrollView);
		}

		public void Restore()
		{
			if (_dragScrollView != null) {
				_dragScrollView.enabled = true;
			}

			_obj.SetParent(_parent);
			GameObjectUtils.SetLayerRecursively(_obj, _layer);
			NGUITools.MarkParentAsChanged(_objGO);
		}
	}
}
