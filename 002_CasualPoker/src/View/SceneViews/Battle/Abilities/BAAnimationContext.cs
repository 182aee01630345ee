/*
 * Holds the scene references of the battle ability views, wires them up in one Init call, and then
 * serves as the context the other parts read them from. Init's order matters. The description
 * view, card pool and animation manager are set up first, then the touch state, then the player
 * and rival controllers, which receive this context. The confirm list view is initialized last,
 * after the apply animation factory exists.
 */
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities {

    public class BAAnimationContext : MonoBehaviour {

        [SerializeField]
        protected Transform _zoomTarget;
        
        [SerializeField]
        protected BAAnimationManager _animManager;

        [SerializeField]
        protected BADescriptionView _descView;

        [SerializeField]
        protected BACardPool _cardPool;

        [SerializeField]
        protected BAAnimationSettings _animSettings;

        [SerializeField]
        protected PlayersAbilitiesViewController _playerAbilities;
        
        [SerializeField]
        protected RivalAbilitiesViewController _rivalAbilities;

        [SerializeField]
        protected AbilitiesConfirmListView _confirmListView;

        /// <summary>
        /// These three are created in Init; touchState and applyAnimationFactory return null before
        /// then.
        /// </summary>
        private BAApplyAnimationCommandFactory _applyAnimationFactory;
        private BattleAbilityTouchGlobalState _touchState;
        private ObjectsPool<UISortBehaviour> _activeFXPool;
        private ObjectsPool<UISortBehaviour> _passiveFXPool;
        private ObjectsPool<Transform> _useFXPool;

        public BAApplyAnimationCommandFactory applyAnimationFactory {
            get { return _applyAnimationFactory; }
        }

        public Transform zoomTarget {
            get { return _zoomTarget; }
        }

        public BAAnimationManager animManager {
            get { return _animManager; }
        }

        public BADescriptionView descView {
            get { return _descView; }
        }

        public BACardPool cardPool {
            get { return _cardPool; }
        }

        public BattleAbilityTouchGlobalState touchState {
            get { return _touchState; }
        }

        public BAAnimationSettings animSettings {
            get { return _animSettings; }
        }

        public PlayersAbilitiesViewController playerAbilities {
            get { return _playerAbilities; }
        }
        
        public RivalAbilitiesViewController rivalAbilities {
            get { return _rivalAbilities; }
        }

        public AbilitiesConfirmListView confirmListView {
            get { return _confirmListView; }
        }

        /// <summary>
        /// The player and rival controllers are initialized before _applyAnimationFactory is
        /// created, so anything they read from applyAnimationFactory during their own Init is still
        /// null.
        /// </summary>
        public void Init(Transform userApplyTarget, Transform opponentApplyTarget, AbilityApplicationMessageView messageView) {
            _descView.Init();
            _cardPool.Init(this);
            _animManager.Init(_cardPool, _animSettings, userApplyTarget, opponentApplyTarget);
            _touchState = new BattleAbilityTouchGlobalState();
            _playerAbilities.Init(this, messageView);
            _rivalAbilities.Init(this);
            _applyAnimationFactory = new BAApplyAnimationCommandFactory(this);
            _confirmListView.Init(this, messageView);
        }
    }

}
