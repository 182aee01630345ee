/*
 * Tints a set of widgets with either the user's or the opponent's color from a shared settings
 * asset, chosen by one flag.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
    public class PlayerColorObjects : MonoBehaviour
    {
        [SerializeField] protected PlayersColorSettings _colorSettings;
        [SerializeField] protected UIWidget[] _objectToColor;

        public void ColorTo(bool isUser)
        {
            ColorTo(isUser ? _colorSettings.userColor : _colorSettings.opponentColor);
        }

        private void ColorTo(Color c)
        {
            foreach (var widget in _objectToColor)
            {
                widget.color = c;
            }
        }
    }
}
