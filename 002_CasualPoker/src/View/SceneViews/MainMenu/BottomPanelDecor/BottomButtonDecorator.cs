/*
 * Adds a decoration object to a bottom panel button and shows or hides it. Subclasses decide when
 * it is needed and call UpdateViewState when that may have changed. The decor is created from the
 * prefab under the button the first time it is needed, then only toggled. Dispose lets the
 * subclass release its own resources and then destroys the decor.
 */
using System;
using CasualPoker.View.GameScroll;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.BottomPanelDecor
{
	public abstract class BottomButtonDecorator : IDisposable
	{
		private readonly BottomPanelButton _button;
		private readonly Transform _decorPrefab;
		private Transform _decor;


		public BottomButtonDecorator(BottomPanelButton b, Transform prefab)
		{
			_button = b;
			_decorPrefab = prefab;
		}

		public void Dispose()
		{
			DisposeInternal();
			if (_decor != null)
			{
				UnityEngine.Object.Destroy(_decor.gameObject);
				_decor = null;
			}
		}

		protected void UpdateViewState()
		{
			bool isNeedShow = IsNeedToShowDecor();

			if (isNeedShow)
			{
				// Created lazily, so a decorator that never needs its decor never creates one.
				if (_decor == null)
				{
					_decor = GameObjectUtils.AddChildSimple<Transform>(
						_button.transform,
						_decorPrefab,
						true,
						false);
				}
				
				_decor.gameObject.SetActive(true);
			}
			else if (_decor != null)
			{
				_decor.gameObject.SetActive(false);
			}
		}

		protected abstract void DisposeInternal();

		protected abstract bool IsNeedToShowDecor();
	}
}
