/*
 * Rotates random localized hints in a label while the object is enabled. Each enable starts a
 * coroutine that hides the label, waits the initial delay and then waits for a current locale.
 * After that it shows a new random hint every _oneHintShowTime seconds.
 */
using System.Collections;
using UnityEngine;

namespace CasualPoker.View
{
    public class LoadingHintLabel : MonoBehaviour
    {
        private const string HINTS_KEY_PATTERN = "ET_HINTS_*";

        [SerializeField] protected float _oneHintShowTime;
        [SerializeField] protected float _initShowDelay;

        [SerializeField] protected UILabel _hintLabel;

        private Coroutine _activeCoroutine;

        private void OnEnable()
        {
            _activeCoroutine = StartCoroutine(ShowHints());
        }

        private void OnDisable()
        {
            // Stops the rotation; the next OnEnable starts over, including the initial delay.
            if (_activeCoroutine != null)
            {
                StopCoroutine(_activeCoroutine);
                _activeCoroutine = null;
            }
        }

        #region Private

        private IEnumerator ShowHints()
        {
            _hintLabel.cachedGameObject.SetActive(false);
            yield return new WaitForSeconds(_initShowDelay);

            while (Locale.currentLocale == null)
            {
                yield return null;
            }

            while (true)
            {
                string text;
                bool success = Locale.currentLocale.GetRandomText(HINTS_KEY_PATTERN, out text);

                // When no matching text is found the loop ends. If that happens on the first try,
                // the label stays hidden.
                if (!success)
                {
                    break;
                }

                _hintLabel.text = text;
                _hintLabel.cachedGameObject.SetActive(true);

                yield return new WaitForSeconds(_oneHintShowTime);
            }

            _activeCoroutine = null;
        }

        #endregion
    }
}
