/*
 * Shows a tap hint at most once per battle, and never again once the hinted action is reported
 * done. Init stores the battle count and mode and loads the completion flag from PlayerPrefs under
 * the subclass's key. TryShowHint then starts a coroutine that shows the hint after _showDelay and
 * hides it _hideDelay later. OnHintActionCompleted cancels that coroutine, hides the hint and
 * saves the flag.
 */
using System.Collections;
using CasualPoker.Model.Battle;
using CasualPoker.View.Common;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
    /// <summary>
    /// Abstract base for all tap-like hints.
    /// </summary>
    public abstract class BattleTapHint : MonoBehaviour
    {
        [SerializeField] protected MenuHint _tapHint;
        [SerializeField] protected float    _hideDelay;
        [SerializeField] protected float    _showDelay;

        private bool _isShowedInThisBattle;
        private bool _isHintActionCompleted;
        private int _battleCount;
        private EBattleMode _battleMode;

        protected abstract int battleCountHintThreshold { get; }
        protected abstract string saveKey { get; }

        public void Init(int battleCount, EBattleMode battleMode)
        {
            _battleCount = battleCount;
            _battleMode = battleMode;
            LoadData();
        }

        /// <summary>
        /// Returns early when the hint is completed, already shown this battle, or in Start or
        /// Tutorial mode. It also returns when the battle count is not above the threshold: with
        /// threshold 3, count 3 shows nothing and count 4 shows the hint.
        /// </summary>
        public void TryShowHint()
        {
            if (_isHintActionCompleted || _isShowedInThisBattle)
            {
                return;
            }

            if (_battleMode == EBattleMode.Start
                || _battleMode == EBattleMode.Tutorial)
            {
                return;
            }

            if (_battleCount > battleCountHintThreshold)
            {
                _isShowedInThisBattle = true;
                StartCoroutine(ShowHint());
            }
        }

        public void OnHintActionCompleted()
        {
            if (_isHintActionCompleted)
            {
                return;
            }

            StopAllCoroutines();

            if (_tapHint.isShowing)
            {
                _tapHint.Hide();
            }

            _isHintActionCompleted = true;
            WriteData();
        }

        private IEnumerator ShowHint()
        {
            yield return new WaitForSeconds(_showDelay);

            _tapHint.Show();

            yield return new WaitForSeconds(_hideDelay);

            _tapHint.Hide();
        }

        /// <summary>
        /// A stored 1 marks completion. If reading throws, the key is deleted and the hint counts
        /// as not completed.
        /// </summary>
        private void LoadData()
        {
            try
            {
                if (PlayerPrefs.HasKey(saveKey))
                {
                    int isCompleted = PlayerPrefs.GetInt(saveKey, 0);
                    _isHintActionCompleted = isCompleted == 1;
                }
            }
            catch
            {
                PlayerPrefs.DeleteKey(saveKey);
                _isHintActionCompleted = false;
            }
        }

        private void WriteData()
        {
            PlayerPrefs.SetInt(saveKey, _isHintActionCompleted ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
