/*
 * Window that lays out every icon from the icon list in a grid and lets the player pick one. Init
 * builds one icon child per list entry and hooks up their clicks. Each showing highlights the icon
 * that matches the start id by moving a selection marker onto it. Confirming passes the selected
 * id back through the window info and closes the window.
 */
using System.Collections.Generic;
using NorleTia.WinSystem;
using CasualPoker.View.Common;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanIcons
{
    public class ClanIconChooseWindow : PokerBaseWindow
    {
        [SerializeField] protected PrefabIconsList _iconsList;
        [SerializeField] protected UIGrid _grid;
        [SerializeField] protected PrefabIcon _iconPrefab;
        [SerializeField] protected Transform _selectedView;

        private List<PrefabIcon> _icons;
        private ClanIconChooseInfo _info;
        private int _selectedId;

        protected override EWindowType pokerWindowType { get { return EWindowType.ClanIconChoose; } }

        protected override void Init()
        {
            base.Init();

            // Children are created in list order, so index i of _icons pairs with index i of
            // allIcons.
            _icons = global::Utils.Ngui.NGUIUtilsALNOMEXDependent.AddChildren(_grid, _iconPrefab, _iconsList.allIcons.Length);
            for (int i = 0; i < _iconsList.allIcons.Length; i++)
            {
                _icons[i].SetIcon(_iconsList.allIcons[i]);
                _icons[i].Click += OnIconClick;
            }
        }

        protected override void onShow(BaseWindowInfo info)
        {
            base.onShow(info);

            _info = info as ClanIconChooseInfo;

            // select current icon
            var startIcon = FindIcon(_info.startSelectedId);
            // When no icon matches, the start id is still kept as the selection and the marker is
            // hidden. Confirming without a click therefore returns the original id unchanged.
            if (startIcon != null)
            {
                SelectIcon(startIcon);
            }
            else
            {
                _selectedId = _info.startSelectedId;
                _selectedView.gameObject.SetActive(false);
            }
        }

        protected override void OnClearState()
        {
            base.OnClearState();
            _info = null;
        }

        public void OnClickConfirmButton()
        {
            // If state was already cleared, _info is null and the window closes without reporting
            // a choice.
            if (_info != null)
            {
                _info.CallIconChoosen(_selectedId);
            }
            Close();
        }

        private void OnIconClick(PrefabIcon clanIcon)
        {
            SelectIcon(clanIcon);
        }

        /// <summary>
        /// Shows the marker at the icon's local position and records that icon's id as the choice.
        /// </summary>
        private void SelectIcon(PrefabIcon clanIcon)
        {
            _selectedView.gameObject.SetActive(true);
            _selectedView.localPosition = clanIcon.transform.localPosition;
            _selectedId = clanIcon.id;
        }

        /// <summary>
        /// Linear search that returns the first icon with the id, or null.
        /// </summary>
        private PrefabIcon FindIcon(int id)
        {
            foreach (var icon in _icons)
            {
                if (icon.id == id)
                {
                    return icon;
                }
            }
            return null;
        }
    }
}
