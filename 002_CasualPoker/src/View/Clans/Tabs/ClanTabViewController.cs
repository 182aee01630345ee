/*
 * Creates a clan tab's view from a prefab under a parent object, and shows or hides it by toggling
 * that parent. Init must run before Hide, because Hide clears the view's state; isInited tells
 * whether it has run.
 */
using UnityEngine;
using NorleTia;

namespace CasualPoker.View.Clans.Tabs
{
	public class ClanTabViewController : MonoBehaviour
	{
		[SerializeField]
		protected Transform _viewParent;
		[SerializeField]
		protected ClanTabView _tabViewPrefab;

		public bool isViewActive { get { return _viewParent.gameObject.activeSelf; } }
		
		public bool isInited { get { return _tabView != null; } }
		
		private ClanTabView _tabView;
		
		protected ClanTabView Init()
		{
			_tabView = GameObjectUtils.AddChildSimple(_viewParent, _tabViewPrefab, true, _tabViewPrefab.gameObject.layer != _viewParent.gameObject.layer);
			return _tabView;
		}
		
		public virtual void Show()
		{
			_viewParent.gameObject.SetActive(true);
		}
		
		public void Hide()
		{
			_tabView.ClearState();
			_viewParent.gameObject.SetActive(false);
		}
	}
}
