/*
 * A popup hint that fades its widgets in and out, with one RectAlphaAnimation per widget. The
 * animations are built on the first Show or Hide and start fully hidden. Show activates the root
 * and fades everything in. Hide fades everything out, and the root is deactivated when the first
 * animation finishes hiding. ShowWithAutoHide adds a timed Hide that any later Hide or HideInstant
 * cancels.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Common
{
    public class MenuHint : MonoBehaviour
    {
        private const float ANIMATION_DURATION = 0.1f;

        [SerializeField] protected UILabel text;

        /// <summary>
        /// When this is left empty, every UIWidget under this object is animated, inactive ones
        /// included.
        /// </summary>
        [SerializeField] protected UIWidget[] _optionalAlphaWidgets;
        private RectAlphaAnimation[] _alphaAnimations;

        #region Properties

        public bool isShowing
        {
            get { return gameObject.activeSelf; }
        }

        public UIWidget mainWidget
        {
            get { return text; }
        }

        #endregion

        #region Api

        public void SetText(string value)
        {
            text.text = value;
        }

        public void ShowWithAutoHide(float time)
        {
            // Show must run first because a coroutine cannot start on an inactive GameObject.
            Show();
            StartCoroutine(HideDelay(time));
        }

        public void Show()
        {
            CheckAnimationsCreation();

            gameObject.SetActive(true);
            foreach (var alphaAnimation in _alphaAnimations)
            {
                alphaAnimation.Show();
            }
        }

        public void Hide()
        {
            StopAllCoroutines();
            CheckAnimationsCreation();

            foreach (var alphaAnimation in _alphaAnimations)
            {
                alphaAnimation.Hide();
            }
        }

        public void HideInstant()
        {
            // Unlike Hide, this raises no OnHideComplete, so the root stays active unless one of
            // the widgets sits on it.
            StopAllCoroutines();
            CheckAnimationsCreation();

            foreach (var alphaAnimation in _alphaAnimations)
            {
                alphaAnimation.HideInstant();
            }
        }

        #endregion

        private IEnumerator HideDelay(float time)
        {
            yield return new WaitForSeconds(time);
            Hide();
        }

        #region Private

        private void CheckAnimationsCreation()
        {
            if (_alphaAnimations == null)
            {
                var widgets = _optionalAlphaWidgets;
                if (widgets == null || widgets.Length == 0)
                {
                    widgets = gameObject.GetComponentsInChildren<UIWidget>(true);
                }

                _alphaAnimations = new RectAlphaAnimation[widgets.Length];
                for (int i = 0; i < widgets.Length; i++)
                {
                    _alphaAnimations[i] = CreateAnim(widgets[i]);
                }

                // Only the first animation deactivates the root. All of them share
                // ANIMATION_DURATION, so they end together.
                _alphaAnimations[0].OnHideComplete += OnHideComplete;
            }
        }

        private void OnHideComplete()
        {
            gameObject.SetActive(false);
        }

        private RectAlphaAnimation CreateAnim(UIRect w)
        {
            var anim = new RectAlphaAnimation(w, ANIMATION_DURATION, true);
            // Each new animation starts hidden, because hideAsDefault is true.
            anim.ResetAll();
            return anim;
        }

        #endregion
    }
}
