/*
 * Adds a decorated border to full-screen windows during Init. It instantiates the border prefab
 * under the window and, if the component is present, sets the border's alpha to 0 or 1 from
 * _initBorderAsInvisible. It then ties the border to the main scroll view and moves the bottom
 * close button into the border's bottom part, all before the base Init runs.
 */
using Utils.Ngui;
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Windows
{
	//------------------------------------------------------------------------
	/// <summary>
	/// Base window which have a decoration with top and bottom parts.
	/// </summary>
	public abstract class PokerWindowWithBorders : PokerBaseWindow
	{
		[SerializeField]
		protected UIScrollView _mainScrollView;
		[SerializeField]
		protected ScrollContentBorderView _borderViewPrefab;
		[SerializeField]
		protected Transform _bottomCloseButton;
		[SerializeField]
		protected bool _initBorderAsInvisible;

		public override bool isWholeScreenWindow { get { return true; } }
		
		//------------------------------------------------------------------------
		protected override void Init()
		{
			var borderView = GameObjectUtils.AddChildSimple<ScrollContentBorderView>(transform, _borderViewPrefab);
			var aa = borderView.GetComponent<AnimatedAlpha>();
			if(aa != null) {
				aa.alpha = _initBorderAsInvisible ? 0f : 1f;
			}
			borderView.InitAndDisconnectBottom(_mainScrollView);
			// The layer is copied down the border hierarchy so the camera that draws the window's
			// layer also draws the border.
			borderView.transform.SetLayerRecursively(gameObject.layer);
			
			_bottomCloseButton.SetParent(borderView.bottomParent);
			
			base.Init();
		}

	}
	
}
