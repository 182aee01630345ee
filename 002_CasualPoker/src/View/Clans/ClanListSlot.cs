/*
 * One row of a clan list. It shows the icon, the title, the member count against the limit and the
 * total cups, and raises ClickEvent with itself when clicked.
 */
using System;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans;
using CasualPoker.View.Clans.ClanIcons;
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class ClanListSlot : MonoBehaviour
    {
        [SerializeField] protected PrefabIcon _icon;
        [SerializeField] protected UILabel _title;
        [SerializeField] protected UILabel _membersLabel;
        [SerializeField] protected UILabel _cupsLabel;
        [SerializeField] protected GameObject _bg;

        private ClanInfo _data;

        public event Action<ClanListSlot> ClickEvent;

        public ClanInfo data { get { return _data; } }

        public void SetData(ClanInfo ci, int indexInList)
        {
            _data = ci;
            _icon.SetId(_data.options.icon);
            _title.text = _data.options.title;
            _membersLabel.text = LocalizationHelper.GetProgressString(_data.membersTotal, _data.membersLimit);
            // N0 formats with group separators and no decimals; for example, 12345 becomes 12,345
            // in an English culture.
            _cupsLabel.text = ci.cupsTotal.ToString("N0");
            // Only even rows get the background (indexes 0, 2, 4 and so on), which gives
            // alternating stripes.
            _bg.SetActive(indexInList % 2 == 0);
        }

        public void OnSlotClick()
        {
            ClickEvent.Fire(this);
        }
    }
}
