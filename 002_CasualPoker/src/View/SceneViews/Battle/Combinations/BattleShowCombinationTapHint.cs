using CasualPoker.Storage;

namespace CasualPoker.View.SceneViews.Battle.Combinations
{
    public class BattleShowCombinationTapHint : BattleTapHint
    {
        protected override int battleCountHintThreshold 
        {
            // Zero means the hint is shown from the very first battle.
            get { return 0; } // шоубик showCombination'а очень важен независимо от времени жизни игрока. 
        }

        protected override string saveKey 
        {
            get { return CookieKeys.SHOW_COMBINATION_HINT; }
        }
    }
}
