/*
 * Shared by the ability card touch controllers to record the card being dragged, so other cards
 * ignore drag-overs meanwhile.
 */
namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BattleAbilityTouchGlobalState {
        private BattleAbilityCardTouchController _draggingCard;

        public bool isDragging => _draggingCard != null;

        public void SetDraggingCard(BattleAbilityCardTouchController dc) {
            _draggingCard = dc;
        }

        public void ResetDraggingCard(BattleAbilityCardTouchController dc) {
            _draggingCard = null;
        }
    }
}
