/*
 * Fades one NGUI rect's alpha between a hidden value and a show value with DOTween, and toggles
 * its GameObject at the ends. Each instance keeps at most one tween, tagged with the instance
 * itself so AnimateTo and the instant methods can kill it. Show fades up from the hidden alpha and
 * raises OnShowComplete. Hide fades down from the current alpha, deactivates the object and raises
 * OnHideComplete.
 */
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View
{
    public class RectAlphaAnimation
    {
        private const float DEF_SHOW_ALPHA = 1;
        private const float HIDE_ALPHA = 0.01f;

        private readonly UIRect _alphaWidget;
        private readonly float _animTime;
        private readonly bool _hideAsDefault;
        private float _showAlpha;

        public RectAlphaAnimation(UIRect alphaWidget, float animTime, bool hideAsDefault = true)
        {
            _alphaWidget = alphaWidget;
            _animTime = animTime;
            _hideAsDefault = hideAsDefault;

            _showAlpha = DEF_SHOW_ALPHA;
        }

        #region Properties

        public bool isActive
        {
            get { return _alphaWidget.cachedGameObject.activeSelf; }
        }

        #endregion

        #region Api

        /// <summary>
        /// Records the widget's current alpha, e.g. 0.8, as the target for later shows. Call it
        /// before anything lowers the alpha, such as ResetAll when the widget hides by default.
        /// </summary>
        public void SetCurrentAsShowAlpha()
        {
            _showAlpha = _alphaWidget.alpha;
        }

        public void Show()
        {
            // Show always restarts from the hidden alpha, even if the widget is already visible.
            _alphaWidget.alpha = HIDE_ALPHA;
            _alphaWidget.cachedGameObject.SetActive(true);
            AnimateTo(_showAlpha).OnComplete(ShowCompleteHandler);
        }

        public void Hide()
        {
            AnimateTo(HIDE_ALPHA).OnComplete(HideCompleteHandler);
        }

        public void ShowInstant()
        {
            // A killed tween does not complete, so the instant methods raise no complete events.
            ClearTweener();

            _alphaWidget.alpha = _showAlpha;
            _alphaWidget.cachedGameObject.SetActive(true);
        }

        public void HideInstant()
        {
            ClearTweener();

            _alphaWidget.alpha = HIDE_ALPHA;
            _alphaWidget.cachedGameObject.SetActive(false);
        }

        public void ResetAll()
        {
            if (_hideAsDefault)
            {
                HideInstant();
            }
            else
            {
                ShowInstant();
            }
        }

        public void ClearTweener()
        {
            DOTween.Kill(this);
        }

        #endregion

        #region Events

        public event System.Action OnShowComplete;
        public event System.Action OnHideComplete;

        private void ShowCompleteHandler()
        {
            OnShowComplete.Fire();
        }

        private void HideCompleteHandler()
        {
            // The object is deactivated before the listeners run.
            _alphaWidget.cachedGameObject.SetActive(false);
            OnHideComplete.Fire();
        }

        #endregion

        #region Private

        private Tweener AnimateTo(float alpha)
        {
            ClearTweener();

            var animation = DOTween.To(x => { _alphaWidget.alpha = x; }, _alphaWidget.alpha, alpha, _animTime);
            // The ease is linear, so with a 0.1 s time, alpha falls from 1 by about 0.1 every 10
            // ms.
            animation.SetEase(Ease.Linear);
            animation.SetId(this);

            return animation;
        }

        #endregion
    }
}
