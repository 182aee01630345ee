/*
 * Dims or restores a set of widgets together by giving each the same alpha. By default the alpha
 * is 1 when enabled and 0.6 when disabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Common
{
    public class VisibilityChangableGraphicsContainer : MonoBehaviour
    {
        public List<UIWidget> objects;
        public float enabledAlpha = 1;
        public float disabledAlpha = 0.6f;
        
        public void SetVisibility(bool isEnabled)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                objects[i].alpha = isEnabled ? enabledAlpha : disabledAlpha;
            }
        }
    }
}
