/*
 * Window background that turns a blur image effect on the tagged camera on or off, depending on
 * whether the active PokerBaseWindow asks for blur. The effect component is looked up or added on
 * the first activation, and configured from the serialized fields only when it is added.
 * Deactivation disables the effect and drops the reference, so the next activation looks it up
 * again.
 */
using NorleTia.WinSystem;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace CasualPoker.View.Windows {
    public class WindowBackBlur : BaseWindowBackground {
        [SerializeField] protected string _cameraTag;
        [SerializeField] protected int _blurDownsample;
        [SerializeField] protected int _blurIterations;
        [SerializeField] protected float _blurSize;
        [SerializeField] protected Shader _blurShader;

        private BlurOptimized _activeEffect;

        protected override void UpdateVisibility(BaseWindow activeWindow) {
            var isNeedToUseBlur = false;
            if (activeWindow != null) {
                // Assumes the active window is a PokerBaseWindow.
                var w = activeWindow as PokerBaseWindow;
                isNeedToUseBlur = w.isNeedToUseBlur;
            }
            
            if (isNeedToUseBlur) {
                ActivateBlur();
            } else {
                DeactivateBlur();
            }
        }
        
        private void DeactivateBlur() {
            if (_activeEffect != null) {
                _activeEffect.enabled = false;
                _activeEffect = null;
            }
        }
        
        private void ActivateBlur() {
            if (_activeEffect == null) {
                // find camera by tag (setup camera in game)
                var go = GameObject.FindGameObjectWithTag(_cameraTag);
                // Without the tagged object, nothing is enabled and a warning is logged; each
                // later activation retries the lookup.
                if (go == null) {
                    Debug.LogWarning("[WindowBackBlur] can't find camera game object by tag: " + _cameraTag);
                    return;
                }
                _activeEffect = go.GetComponent<BlurOptimized>();
                // An existing BlurOptimized is reused with its own settings; the serialized values
                // apply only to a newly added one.
                if (_activeEffect == null) {
                    _activeEffect = go.AddComponent<BlurOptimized>();
                    _activeEffect.blurShader = _blurShader;
                    _activeEffect.downsample = _blurDownsample;
                    _activeEffect.blurIterations = _blurIterations;
                    _activeEffect.blurSize = _blurSize;
                }
            }

            _activeEffect.enabled = true;
        }
    }
}
