/*
 * Drives the single description panel shown while an ability card is zoomed. ShowAbility fills the
 * title, text, disable reason and special marker and fires the show trigger. For user or history
 * cards it also schedules link hints after a delay. HideAbility acts only when the request matches
 * the stored data: it clears that data and fires the hide trigger. The visuals and the shared back
 * are switched off separately in OnHideAnimationComplete. The stored _showData is the identity
 * that both calls compare against.
 */
using System.Collections;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Specials;
using CasualPoker.View.SceneViews.Base;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Abilities {
    public class BADescriptionView : MonoBehaviour {
        /// <summary>
        /// Each call resets the opposite trigger so that a pending trigger cannot fire after the
        /// new one.
        /// </summary>
        private const string SHOW = "DescriptionShow";
        private const string HIDE = "DescriptionHide";
        
        [SerializeField] protected GameObject[] _abilityVisuals;
        [SerializeField] protected UILabel _cardNameLabel;
        [SerializeField] protected UILabel _cardDescriptionLabel;
        [SerializeField] protected GameObject _userPart;
        [SerializeField] protected GameObject _opponentPart;
        [SerializeField] protected SharedBack _back;
        [SerializeField] protected Animator _showAnimation;
        [SerializeField] protected UILabel[] _hintLabels;
        [SerializeField] protected UILabel _disableReason;
        [SerializeField] protected GameObject _abilityIgnoreNextView;
        /// <summary>
        /// Seconds between showing a user or history card and revealing its hints.
        /// </summary>
        [SerializeField] protected float _showHintsDelay = 1f;
        [SerializeField] protected ExtShaderUISprite[] _descriptionElements;

        /// <summary>
        /// abilityData is null after a hide; ShowHints checks this and does nothing.
        /// </summary>
        private BADescriptionData _showData;
        private Coroutine _showHintCoroutine;

        public SharedBack back => _back;
        
        public void Init() {
            ShowAbilityVisuals(false);
        }

        public void ShowAbility(BADescriptionData data) {
            // Repeated requests for the same data are ignored, so the show animation does not
            // restart while a card stays zoomed.
            if (_showData.AreEqual(data)) {
                return;
            }
            ShowAbilityVisuals(true);
            // Any pending hint run from the previous card is stopped before the new data is
            // stored.
            HideHints();
            _showAnimation.ResetTrigger(HIDE);
            _showAnimation.SetTrigger(SHOW);
            // This must be stored before the update calls below, which read _showData and not the
            // argument.
            _showData = data;
            UpdateDisableReason();
            UpdateSpecialsView();
            _cardNameLabel.text = data.GetTitle();
            _cardDescriptionLabel.text = data.GetDesc();
            _userPart.SetActive(_showData.isUser);
            _opponentPart.SetActive(!_showData.isUser);
            if (data.showBack) {
                _back.Show(this);
            } else {
                _back.Hide(this);
            }
            if (_showData.isUser || _showData.isHistory) {
                ShowHintsPend();
            }
        }

        public void HideAbility(BADescriptionData data) {
            if (_showData.AreEqual(data)) {
                // Clearing the ability makes a later ShowAbility of the same card compare as
                // different, so the card is shown again.
                _showData.abilityData = null;
                _showData.disableReason = null;
                _showAnimation.ResetTrigger(SHOW);
                _showAnimation.SetTrigger(HIDE);
                UpdateDisableReason();
                HideHints();
            }
        }

        private void OnHideAnimationComplete() {
            _back.Hide(this);
            ShowAbilityVisuals(false);
        }

        private void ShowHintsPend() {
            _showHintCoroutine = StartCoroutine(ShowHintCoroutine());
        }
        
        private IEnumerator ShowHintCoroutine() {
            yield return new WaitForSeconds(_showHintsDelay);
            _showHintCoroutine = null;
            ShowHints();
        }

        private void ShowHints() {
            if (_hintLabels == null || _showData.abilityData == null) {
                return;
            }
            var i = 0;
            var desc = _showData.GetDesc();
            // Each link in the description fills one label with localized text. Extra links are
            // dropped: three links and two labels fill both labels and skip the third. Labels left
            // unused stay hidden from HideHints.
            var loc = NGUIUtils.ExtractLinks(desc);
            foreach (var l in loc) {
                if (i >= _hintLabels.Length) {
                    break;
                }
                _hintLabels[i].cachedGameObject.SetActive(true);
                _hintLabels[i].text = Locale.GetText(l);
                i++;
            }
        }

        private void HideHints() {
            if (_hintLabels == null) {
                return;
            }
            if (_showHintCoroutine != null) {
                StopCoroutine(_showHintCoroutine);
                _showHintCoroutine = null;
            }
            foreach (var h in _hintLabels) {
                h.cachedGameObject.SetActive(false);
            }
        }

        private void ShowAbilityVisuals(bool value) {
            foreach (var go in _abilityVisuals) {
                go.SetActive(value);
            }
        }

        private void UpdateDisableReason() {
            // A reason is shown only when it is set and is neither of the two neutral values.
            // Showing it also grays every description sprite.
            var needToShowDisableReason = _showData.disableReason.HasValue
                                          && _showData.disableReason.Value != EDisableReason.no
                                          && _showData.disableReason.Value != EDisableReason.undefined;
            _disableReason.cachedGameObject.SetActive(needToShowDisableReason);
            foreach (var element in _descriptionElements) {
                element.shaderType = needToShowDisableReason ? ExtShaderUISprite.EShaderType.GRAY : ExtShaderUISprite.EShaderType.NORMAL;
            }
            if (needToShowDisableReason) {
                _disableReason.text = LocalizationHelper.GetAbilityDisableReason(_showData.disableReason.Value);
            }
        }

        private void UpdateSpecialsView() {
            // This reads abilityData directly, so ShowAbility needs data that holds an ability.
            var isAbilityIgnoreNext = _showData.abilityData.state.IsHasSpecial(ECardSpecial.AbilityIgnoreNext);
            _abilityIgnoreNextView.SetActive(isAbilityIgnoreNext);
        }
    }
}
