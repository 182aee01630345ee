/*
 * Hands out ability card views from a prefab pool under a fixed parent and takes them back. Init
 * must run first, because it stores the shared animation context and creates the pool. Every view
 * handed out is lazily initialised with that context.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BACardPool : MonoBehaviour {
        [SerializeField] protected BattleAbilityCardView _cardViewPrefab;
        [SerializeField] protected Transform _cardPoolParent;

        private BAAnimationContext _context;
        private SimpleParentPrefabPool<BattleAbilityCardView> _cardPool;
        
        public void Init(BAAnimationContext context) {
            _context = context;
            _cardPool = new SimpleParentPrefabPool<BattleAbilityCardView>(_cardPoolParent, _cardViewPrefab, true, true);
        }

        public BattleAbilityCardView GetObjectFromPool() {
            var view = _cardPool.GetObject();
            view.CheckInit(_context);
            return view;
        }
        
        public void ReturnToThePool(BattleAbilityCardView view) {
            _cardPool.ReturnObject(view);
        }
    }
}
