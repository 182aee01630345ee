/*
 * Hands out AdvancedCardView instances from a prefab pool under _poolParent. The pool is created
 * on the first GetObject, and Init runs on each view the pool creates.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	public class ACViewPool : MonoBehaviour
	{
		[SerializeField]
		protected Transform _poolParent;

		[SerializeField]
		protected AdvancedCardView _viewPrefab;

		private SimpleParentPrefabPool<AdvancedCardView> _cardPool;

		public AdvancedCardView GetObject ()
		{
			if (_cardPool == null)
				Init ();
			return _cardPool.GetObject ();
		}

		/// <summary>
		/// Hides the view before returning it, so its trigger, effects and card are cleared. Must
		/// come after a GetObject, since the pool is created there.
		/// </summary>
		public void ReturnObject (AdvancedCardView view)
		{
			view.Hide ();
			_cardPool.ReturnObject (view);
		}

		private void Init ()
		{
			_cardPool = new SimpleParentPrefabPool<AdvancedCardView> (_poolParent, _viewPrefab, true, true);
			_cardPool.OnCreateObject += OnCreateObject;
		}

		private void OnCreateObject (AdvancedCardView view)
		{
			view.Init ();
		}
	}
}
