/*
 * Capsule info window that shows a capsule type's reward view and, unless the info is the simple
 * variant, a bottom part with a buy button. Its open animation is a CapsuleInfoWindowAnimation
 * created for the base window. The animator calls OnShowComplete, which completes that animation.
 * Clicking the button tries a purchase through the info and closes the window only when TryBuy
 * returns true.
 */
using UnityEngine;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
using CasualPoker.View.Capsules.Wnd;

namespace CasualPoker.View.Capsules.Wnd
{
	public class CapsuleWindow : PokerBaseWindow
	{
		[SerializeField]
		protected NewCapsuleRewardView rewardView;
		[SerializeField]
		protected CapsuleWindowBottomPart bottomPart;
		[SerializeField]
		protected Animator animator;		 
			
		protected CapsuleInfoWindowAnimation _animation;

		private GameObject[] _allTypeParts;
		private CapsuleWindowInfo _info;

		protected override EWindowType pokerWindowType
		{
			get { return EWindowType.CapsuleInfo; }
		}
        
		public void OnShowComplete()
		{
			_animation.OnShowComplete();
		}
		
		#region Base override
		protected override void onShow(BaseWindowInfo info)
		{
			_info = info as CapsuleWindowInfo;
			
			if (IsWindowSimplified())
			{
				bottomPart.gameObject.SetActive(false);
			}
			else
			{
				bottomPart.gameObject.SetActive(true);
				bottomPart.SetData(_info);	
			}
			
			rewardView.SetData(_info.capsuleType);
			// Rebind resets the animator, so each opening starts from its initial state.
			animator.Rebind();
		}

		protected override void Init()
		{
			base.Init();
			bottomPart.button.OnButtonClick += this.OnButtonClick;			
		}

		protected override void OnClose()
		{
			base.OnClose();
			rewardView.Clear();
		}

		protected override IOpenCloseAnimation CreateOpenCloseAnimation()
		{
			_animation = new CapsuleInfoWindowAnimation(animator, cachedTrans);
			return _animation;
		}
		#endregion 

		#region Implementation
		void OnButtonClick()
		{
			bool result = _info.TryBuy();
			if (result)
			{
				Close();
			}
		}

		private bool IsWindowSimplified()
		{
			var simpledWindow = _info as CapsuleWindowSimpleInfo;
			return simpledWindow != null;
		}

		#endregion 
	}
}
