/*
 * Clan event row for a user message. After the base update, it looks up the sender among the
 * players known to the item params and shows a localised role label only when that player is
 * found.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans.Events;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSUserMessageItem : CSItem
    {
        [SerializeField] protected UILabel _roleLabel;

        protected override void UpdateView(ClanEvent data)
        {
            base.UpdateView(data);

            var user = itemParams.FindPlayer(data.user.id);
            _roleLabel.cachedGameObject.SetActive(user != null);
            if (user != null)
            {
                _roleLabel.text = LocalizationHelper.GetRole(user.role);
            }
        }
    }
}
