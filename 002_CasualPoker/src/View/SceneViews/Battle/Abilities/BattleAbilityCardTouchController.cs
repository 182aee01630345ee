/*
 * Turns touches on an ability card into a state machine. Idle becomes Zoomed on press or
 * drag-over. Zoomed becomes Dragging once the finger rises past a threshold, and Dragging becomes
 * Applied past a higher one. Both thresholds are offsets from the touch height at zoom time, in
 * the parent's local space. While zoomed or dragging, the card listens to global UICamera events
 * and enlarges its collider. While dragging, it raises its depth and records itself in a shared
 * state so that other cards ignore drag-overs.
 */
using System;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BattleAbilityCardTouchController : MonoBehaviour {
        private enum EState {
            Idle,
            Zoomed,
            Dragging,
            Applied
        }

        /// <summary>
        /// Zooming triples the collider height; dragging makes both width and height ten times
        /// larger.
        /// </summary>
        private const float ZOOM_COLLIDER_MULT = 3f;
        private const float DRAG_COLLIDER_MULT = 10f;
        
        public event Action OnZoom;
        public event Action OnZoomOut;
        public event Action OnApply;
        public event Action OnSwitchToDragging;
        public event Action OnSwitchToZoom;
        public event Action OnApplyFailure;
        
        [SerializeField] protected BoxCollider _cardCollider;
        [SerializeField] protected float _applyThreashold;
        [SerializeField] protected Transform _dragTrans;
        [SerializeField] protected float _dragThreshold;
        [SerializeField] protected float _minDragScale;
        [SerializeField] protected float _dragPosCoef;
        [SerializeField] protected UIWidget _colliderWidget;

        private Transform _trans;
        private EState _state;
        private bool _isHistory;
        private bool _isClickEnabled;
        private bool _isCanBeApplied;
        /// <summary>
        /// Captured once in Init. UpdateCollider always scales from this size, so multipliers never
        /// compound.
        /// </summary>
        private Vector3 _normalColliderSize;
        /// <summary>
        /// Local touch height when the card zoomed from Idle; both thresholds are measured from it.
        /// </summary>
        private float _zoomedStartPosY;
        private BattleAbilityTouchGlobalState _globalState;

        public bool isZoomed => _state == EState.Zoomed;
        public Transform dragTrans {
            get {
                return _dragTrans;
            }
        }
        
        private Vector3 lastTouchPos => _trans.parent.InverseTransformPoint(UICamera.lastWorldPosition);
        /// <summary>
        /// With _dragThreshold 50 and a zoom started at y 100 this gives 150; with _applyThreashold
        /// 200, applying needs y above 300.
        /// </summary>
        private float draggingThreshold => _dragThreshold + _zoomedStartPosY;
        private float applyThreashold => _applyThreashold + _zoomedStartPosY;
        
        public void Init(BattleAbilityTouchGlobalState gs) {
            _globalState = gs;
            _trans = transform; 
            _normalColliderSize = _cardCollider.size;
        }

        private void OnDestroy() {
            ClearGlobalCallbacks();
        }

        /// <summary>
        /// History cards keep the normal collider size and do not watch global drags while zoomed.
        /// </summary>
        public void SetEnabledVariables(bool isClickEnabled, bool isCanBeApplied, bool isHistory = false) {
            _isClickEnabled = isClickEnabled;
            _isCanBeApplied = isCanBeApplied;
            _isHistory = isHistory;
            UpdateCollider();
        }

        public void ResetState() {
            if (_state != EState.Idle) {
                SetState(EState.Idle, _state);
            }
        }
        
        /// <summary>
        /// The event depends on the transition. Idle fires zoom out only when leaving Zoomed or
        /// Dragging. Zoomed fires zoom from Idle and switch-to-zoom from Dragging.
        /// </summary>
        private void SetStateAndCallEvents(EState newState, EState expectedOldState) {
            SetState(newState, expectedOldState);
            Action eventToCall = null;
            switch (newState) {
                case EState.Idle:
                    if (expectedOldState == EState.Zoomed || expectedOldState == EState.Dragging) {
                        eventToCall = OnZoomOut;
                    }
                    break;
                case EState.Zoomed:
                    if (expectedOldState == EState.Idle) {
                        eventToCall = OnZoom;
                        // Read after SetState, so the thresholds for this zoom are relative to
                        // where the press happened.
                        _zoomedStartPosY = lastTouchPos.y;
                    } else if (expectedOldState == EState.Dragging) {
                        eventToCall = OnSwitchToZoom;
                    }
                    break;
                case EState.Dragging:
                    eventToCall = OnSwitchToDragging;
                    break;
                case EState.Applied:
                    eventToCall = OnApply;
                    break;
            }
            eventToCall?.Invoke();
            // Places the drag transform for the current touch at once. The state check skips this
            // if a listener has already changed the state.
            if (newState == EState.Dragging && _state == EState.Dragging) {
                DragUpdate();
            }
        }

        /// <summary>
        /// Sets the state without firing events. Leaving Dragging clears the shared dragging card
        /// and lowers the depth. Global callbacks are removed first and re-added per state, so no
        /// handler is subscribed twice.
        /// </summary>
        private void SetState(EState newState, EState expectedOldState) {
            if (_state == EState.Dragging) {
                _globalState.ResetDraggingCard(this);
            }
            UpdateDepth(newState);
            _state = newState;
            ClearGlobalCallbacks();
            switch (_state) {
                case EState.Idle:
                    ResetDragPos();
                    break;
                case EState.Zoomed:
                    // Zoomed non-history cards watch global drags to detect the rise into
                    // dragging.
                    if (!_isHistory) {
                        UICamera.onDrag += OnGlobalDrag;
                    }
                    ResetDragPos();
                    break;
                case EState.Dragging:
                    UICamera.onDrag += OnGlobalDrag;
                    // While dragging, any global press event ends the drag through HandleMouseUp.
                    UICamera.onPress += OnGlobalPress;
                    _globalState.SetDraggingCard(this);
                    break;
                case EState.Applied:
                    break;
            }
            UpdateCollider();
        }

        private void UpdateCollider() {
            // Applied cards and cards with clicks disabled stop receiving touches.
            _cardCollider.enabled = _isClickEnabled && _state != EState.Applied;
            var colliderSize = _normalColliderSize;
            if (!_isHistory) {
                switch (_state) {
                    case EState.Dragging:
                        colliderSize.x *= DRAG_COLLIDER_MULT;
                        colliderSize.y *= DRAG_COLLIDER_MULT;
                        break;
                    case EState.Zoomed:
                        colliderSize.y *= ZOOM_COLLIDER_MULT;
                        break;
                }
            }
            _cardCollider.size = colliderSize;
        }

        private void ClearGlobalCallbacks() {
            UICamera.onDrag -= OnGlobalDrag;
            UICamera.onPress -= OnGlobalPress;
        }
        
        private void OnGlobalDrag(GameObject go, Vector2 delta) {
            DragUpdate();
        }

        private void DragUpdate() {
            var pos = lastTouchPos;
            switch (_state) {
                case EState.Zoomed:
                    if (pos.y > draggingThreshold) {
                        // A card that cannot be applied fires the failure event and drops back to
                        // Idle instead of dragging.
                        if (_isCanBeApplied) {
                            SetStateAndCallEvents(EState.Dragging, EState.Zoomed);    
                        } else {
                            OnApplyFailure.Fire();
                            SetStateAndCallEvents(EState.Idle, EState.Zoomed);
                        }
                    }
                    break;
                case EState.Dragging:
                    if (pos.y > applyThreashold) {
                        SetStateAndCallEvents(EState.Applied, EState.Dragging);
                    } else if (pos.y < draggingThreshold) {
                        SetStateAndCallEvents(EState.Zoomed, EState.Dragging);
                    } else {
                        // Progress is measured against the raw threshold gap. With thresholds 50
                        // and 200 and a touch 75 above the dragging threshold, the drag transform
                        // moves to 75 times _dragPosCoef. Its scale coefficient is 0.5, halfway
                        // between _minDragScale and 1.
                        var dragPosDenominator = _applyThreashold - _dragThreshold;
                        var scrollPos = pos.y - draggingThreshold;
                        SetDragPos(scrollPos, 1f - scrollPos / dragPosDenominator);
                    }
                    break;
                default:
                    Debug.LogErrorFormat("[BattleAbilityCardTouchController] unexpected state: {0}", _state);
                    break;
            }
        }

        private void HandleMouseUp() {
            if (_state != EState.Idle) {
                SetStateAndCallEvents(EState.Idle, _state);
            }
        }

        private void ResetDragPos() {
            SetDragPos(0f, 1f);
        }

        private void SetDragPos(float posY, float scaleCoef) {
            // A coefficient of 1 gives full scale and 0 gives _minDragScale; Mathf.Lerp clamps
            // anything outside that range.
            var newScale = Mathf.Lerp(_minDragScale, 1f, scaleCoef);
            _dragTrans.localScale = new Vector3(newScale, newScale, newScale);
            _dragTrans.SetPosY(posY * _dragPosCoef);
        }

        private void OnGlobalPress(GameObject go, bool isDown) {
            HandleMouseUp();
        }

        /// <summary>
        /// Called by NGUI as a touch message on this collider: a press zooms the card, and a
        /// release returns it to Idle.
        /// </summary>
        private void OnPress(bool isDown) {
            if (isDown) {
                SetStateAndCallEvents(EState.Zoomed, EState.Idle);
            } else {
                HandleMouseUp();
            }
        }

        private void OnDragOver(GameObject draggedObj) {
            // A drag sliding onto this card zooms it only when no card is being dragged, so a
            // dragged card does not open the cards it passes.
            if (_state == EState.Idle && !_globalState.isDragging) {
                SetStateAndCallEvents(EState.Zoomed, EState.Idle);
            }
        }

        private void OnDragOut(GameObject draggedObj) {
            // Leaving the collider while zoomed or dragging resets the card and fires zoom out.
            if (_state == EState.Zoomed || _state == EState.Dragging) {
                SetStateAndCallEvents(EState.Idle, _state);
            }
        }

        /// <summary>
        /// Entering Dragging raises the widget depth by one and shifts the collider centre by -1 in
        /// z. Leaving Dragging undoes both, so repeated drags keep the depth balanced.
        /// </summary>
        private void UpdateDepth(EState newState) {
            if (_state == EState.Dragging) {
                ChangeColliderAndWidgetDepth(-1);
            }
            if (newState == EState.Dragging) {
                ChangeColliderAndWidgetDepth(1);
            }
        }

        private void ChangeColliderAndWidgetDepth(int delta) {
            var newColliderCenter = _cardCollider.center;
            newColliderCenter.z -= delta;
            _cardCollider.center = newColliderCenter;
            _colliderWidget.depth += delta;
        }
    }
}
