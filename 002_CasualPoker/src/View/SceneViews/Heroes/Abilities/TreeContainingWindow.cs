/*
 * Base for ability windows with a storage grid and a scroll view. It keeps the show info so
 * closing can fire the info's close callback, and it rebinds the animator only on the first show.
 * ScrollToTransform scrolls the main scroll view to a child inside the desired bounds, and the
 * storage is exposed through its interface.
 */
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Heroes.Cards;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
using UnityEngine;
using Utils.Ngui;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public abstract class TreeContainingWindow : PokerWindowWithBorders
	{
        public UIWidget desiredScrollBounds;
		[SerializeField] protected GridAbilitiesStorage _storage;
		public IAbilityStorageView storage => _storage;

        public Animator animator;
        
		public override bool isInvisibleBlackout => true;

		protected override void onShow(BaseWindowInfo info)
		{
			base.onShow(info);
			_info = info as TreeContainingInfo;
			// The flag is never reset, so the animator is rebound once per window instance.
			if (!_animatorIsRebinded)
			{
				_animatorIsRebinded = true;
				animator.Rebind();
			}
		}
        
        protected override void OnClose()
        {
            base.OnClose();
            // OnClose relies on _info set by onShow, then drops it so the info is not held after
            // closing.
            _info.OnStartClose();
            _info = null;
        }

        protected override void OnClearState()
        {
            base.OnClearState();
            _info = null;
        }
        
        private bool _animatorIsRebinded;
        private TreeContainingInfo _info;

        protected void ScrollToTransform(Transform trans)
        {
            NGUIUtils.ScrollToChild(_mainScrollView, trans, desiredScrollBounds);
        }
	}
}
