/*
 * Shows one icon from a PrefabIconsList by creating its prefab as a child of this object. A random
 * pick, a lookup by id and a direct list entry all end in SetData. SetData destroys the previous
 * instance before it creates the new one, so at most one icon child exists at a time. The new icon
 * takes this object's layer and has its position and scale reset.
 */
using CasualPoker.View.Common;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanIcons
{
    public class PrefabIcon : MonoBehaviour
    {
        [SerializeField] protected PrefabIconsList _iconsList;

        private int _id;
        private GameObject _icon;

        #region Properties

        public int id
        {
            get { return _id; }
        }

        public GameObject icon
        {
            get { return _icon; }
        }

        #endregion

        #region Public

        public void SetRandomIcon()
        {
            SetIcon(_iconsList.allIcons.GetRandomElement());
        }

        public void SetId(int id)
        {
            // Skips creating the icon again when the same id is already shown. After ClearIcon,
            // _icon is null, so the same id is created again.
            if (_icon != null && _id == id)
            {
                return;
            }

            SetData(id, _iconsList.GetPrefab(id));
        }

        public void SetIcon(PrefabIconsList.Icon icon)
        {
            SetData(icon.id, icon.prefab);
        }

        public void ClearIcon()
        {
            // The id is reset to 0 even when no icon exists.
            _id = 0;
            if (_icon != null)
            {
                Destroy(_icon);
                _icon = null;
            }
        }

        #endregion

        #region Events

        public event System.Action<PrefabIcon> Click;

        #endregion

        #region Private

        private void SetData(int id, GameObject prefab)
        {
            ClearIcon();

            _id = id;
            // With a null prefab, the id is still stored but no child is created, so icon stays
            // null.
            if (prefab != null)
            {
                _icon = Instantiate(prefab, transform);

                // Copies this object's layer onto the whole new hierarchy, but only when the
                // root's layer differs.
                if (_icon.gameObject.layer != gameObject.layer)
                {
                    GameObjectUtils.SetLayerRecursively(_icon.transform, gameObject.layer);
                }

                TransformUtils.ResetPosAndScale(_icon.transform);
            }
        }

        private void OnClick()
        {
            Click.Fire(this);
        }

        #endregion
    }
}
