/*
 * A menu hint that prints an experience amount and can mirror itself horizontally. Flipping
 * mirrors the background sprite and swaps which of two widgets is enabled.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace View.Common
{
    public class ExpHint : CasualPoker.View.Common.MenuHint
    {
        [SerializeField] protected UILabel _expLabel;
        [SerializeField] protected UISprite _flipBack;
        [SerializeField] protected UIWidget _flipView;
        [SerializeField] protected UIWidget _notFlipView;

        #region Api

        public void SetFlipX(bool value)
        {
            _flipBack.flip = value ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
            _flipView.enabled = value;
            _notFlipView.enabled = !value;
        }

        public void SetExpValue(long exp)
        {
            // N0 adds group separators for the current culture and drops decimals, e.g. 12345
            // becomes 12,345.
            _expLabel.text = exp.ToString("N0");
        }

        #endregion
    }
}
