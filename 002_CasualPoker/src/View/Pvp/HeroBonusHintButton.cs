/*
 * Spawns an experience hint under a parent transform and keeps it hidden. The hint is shown only
 * while the button is held down. Init creates the hint and must come before SetData or any press.
 * SetData picks the localized text: the bonus key when the bonus is available, otherwise the timer
 * key.
 */
using JetBrains.Annotations;
using UnityEngine;
using View.Common;

namespace CasualPoker.View.Pvp
{
    public class HeroBonusHintButton : MonoBehaviour
    {
        private const string DAILY_HERO_BONUS_KEY = "ET_DAILY_HERO_BONUS";
        private const string DAILY_HERO_TIMER_KEY = "ET_DAILY_HERO_TIMER";

        [SerializeField]
        protected Transform _hintParent;
        [SerializeField]
        protected ExpHint _hintPrefab;
        
        private ExpHint _dailyBonusHint;

        public void Init(int expBonus, bool flipX)
        {
            _dailyBonusHint = GameObjectUtils.AddChildSimple(_hintParent, _hintPrefab);
            _dailyBonusHint.SetExpValue(expBonus);
            _dailyBonusHint.SetFlipX(flipX);
            _dailyBonusHint.HideInstant();

            // Mirroring the parent's x puts the hint on the other side, so 40 becomes -40. A
            // second Init with flipX true would mirror it back.
            if (flipX)
            {
                var newPos = _hintParent.localPosition;
                newPos.x = -newPos.x;
                _hintParent.localPosition = newPos;
            }
        }

        public void SetData(bool isBonusAvailable)
        {
            _dailyBonusHint.SetText(Locale.GetText(isBonusAvailable ? DAILY_HERO_BONUS_KEY : DAILY_HERO_TIMER_KEY));
        }

        /// <summary>
        /// Receives the press state of this object by name, with true on press and false on
        /// release.
        /// </summary>
        [UsedImplicitly]
        private void OnPress(bool isDown)
        {
            if (isDown)
            {
                _dailyBonusHint.Show();
            }
            else if (_dailyBonusHint != null)
            {
                _dailyBonusHint.Hide();
            }
        }
    }
}
