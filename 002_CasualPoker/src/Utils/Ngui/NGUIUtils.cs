using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Helpers for NGUI widgets, grids and scroll views.
    /// </summary>
    public static class NGUIUtils
    {
        private static readonly Regex LINK_REGEX = new Regex(@"\[url=([^\]]*)\]");

        /// <summary>
        /// Shows the named sprite of the sprite's atlas. A name the atlas lacks is still set, with
        /// a warning, so the missing art is visible in the log.
        /// </summary>
        public static void SetSprite(this UISprite sprite, string spriteName)
        {
            if (sprite.atlas != null && sprite.atlas.GetSprite(spriteName) == null)
            {
                Debug.LogWarning("[NGUIUtils] no sprite '" + spriteName + "' in atlas " + sprite.atlas.name);
            }

            sprite.spriteName = spriteName;
        }

        /// <summary>
        /// Adds count copies of the prefab to the grid and lays the grid out again.
        /// </summary>
        public static List<T> AddChildren<T>(this UIGrid grid, T prefab, int count) where T : Component
        {
            List<T> result = new List<T>(count);
            AddChildren(grid, prefab, result, count);
            return result;
        }

        /// <summary>
        /// Adds count copies of the prefab to the grid, appends them to the list and lays the grid
        /// out again.
        /// </summary>
        public static void AddChildren<T>(this UIGrid grid, T prefab, List<T> list, int count) where T : Component
        {
            AddChildren(grid.transform, prefab, list, count);
            grid.Reposition();
        }

        public static List<T> AddChildren<T>(this UITable table, T prefab, int count) where T : Component
        {
            List<T> result = new List<T>(count);
            AddChildren(table, prefab, result, count);
            return result;
        }

        public static void AddChildren<T>(this UITable table, T prefab, List<T> list, int count) where T : Component
        {
            AddChildren(table.transform, prefab, list, count);
            table.Reposition();
        }

        /// <summary>
        /// Moves the scroll view so that the child comes to the centre of the desired bounds (of
        /// the panel's clip region when there are none), only along the directions the view
        /// scrolls in. Instantly, or with a spring of the given strength; onComplete runs when the
        /// move ends.
        /// </summary>
        public static void ScrollToChild(UIScrollView scrollView, Transform child, UIWidget desiredBounds,
            float strength = 8f, bool instant = false, SpringPanel.OnFinished onComplete = null)
        {
            UIPanel panel = scrollView.panel;
            Transform panelTrans = panel.cachedTransform;

            Vector3 childPos = panelTrans.InverseTransformPoint(child.position);
            Vector3 center;
            if (desiredBounds != null)
            {
                Vector3[] corners = desiredBounds.worldCorners;
                center = panelTrans.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
            }
            else
            {
                Vector4 clip = panel.finalClipRegion;
                center = new Vector3(clip.x, clip.y, 0f);
            }

            Vector3 offset = childPos - center;
            offset.z = 0f;
            if (!scrollView.canMoveHorizontally)
            {
                offset.x = 0f;
            }
            if (!scrollView.canMoveVertically)
            {
                offset.y = 0f;
            }

            if (instant)
            {
                scrollView.DisableSpring();
                scrollView.MoveRelative(-offset);
                scrollView.RestrictWithinBounds(true);
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }

            SpringPanel sp = SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - offset, strength);
            sp.onFinished = onComplete;
        }

        /// <summary>
        /// Jumps to the end of the scroll view (bottom of a vertical one, right of a horizontal
        /// one). Returns whether the view moved, i.e. whether it has refreshed itself; false when
        /// it already was at the end.
        /// </summary>
        public static bool ScrollToEnd(this UIScrollView scrollView)
        {
            Vector3 before = scrollView.transform.localPosition;

            if (scrollView.canMoveVertically)
            {
                scrollView.SetDragAmount(0f, 1f, false);
            }
            else
            {
                scrollView.SetDragAmount(1f, 0f, false);
            }

            return (scrollView.transform.localPosition - before).sqrMagnitude >= 0.01f;
        }

        /// <summary>
        /// Shifts the object so its widgets stay inside the screen, at least margin pixels from
        /// each edge. An object wider than the screen keeps its left side in view.
        /// </summary>
        public static void FitOnScreen(Transform t, float margin)
        {
            Camera cam = NGUITools.FindCameraForLayer(t.gameObject.layer);
            if (cam == null)
            {
                return;
            }

            Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(t);
            Vector3 min = cam.WorldToScreenPoint(b.min);
            Vector3 max = cam.WorldToScreenPoint(b.max);

            Vector3 shift = Vector3.zero;
            if (max.x > Screen.width - margin)
            {
                shift.x = Screen.width - margin - max.x;
            }
            if (min.x + shift.x < margin)
            {
                shift.x = margin - min.x;
            }
            if (max.y > Screen.height - margin)
            {
                shift.y = Screen.height - margin - max.y;
            }
            if (min.y + shift.y < margin)
            {
                shift.y = margin - min.y;
            }

            if (shift == Vector3.zero)
            {
                return;
            }

            Vector3 screenPos = cam.WorldToScreenPoint(t.position);
            t.position = cam.ScreenToWorldPoint(screenPos + shift);
        }

        /// <summary>
        /// Whether the world point of the last UI touch lies inside the collider, whatever object
        /// the UI currently sends its events to (a dragged object, for example).
        /// </summary>
        public static bool IsMouseOver(this Collider collider)
        {
            Bounds b = collider.bounds;
            Vector3 p = UICamera.lastWorldPosition;
            // UI colliders are flat: only x and y of the touch point are compared.
            p.z = b.center.z;
            return b.Contains(p);
        }

        /// <summary>
        /// The targets of the [url=...] links of an NGUI text, in order of appearance.
        /// </summary>
        public static List<string> ExtractLinks(string text)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            foreach (Match m in LINK_REGEX.Matches(text))
            {
                result.Add(m.Groups[1].Value);
            }

            return result;
        }

        private static void AddChildren<T>(Transform parent, T prefab, List<T> list, int count) where T : Component
        {
            for (int i = 0; i < count; i++)
            {
                GameObject go = NGUITools.AddChild(parent.gameObject, prefab.gameObject);
                go.name = prefab.name + list.Count.ToString("D2");
                list.Add(go.GetComponent<T>());
            }
        }
    }
}
