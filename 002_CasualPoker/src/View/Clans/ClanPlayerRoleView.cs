/*
 * Badge that shows a clan role's localized name on a role-specific background color.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans;
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class ClanPlayerRoleView : MonoBehaviour
    {
        [SerializeField] protected UILabel _roleName;
        [SerializeField] protected UIWidget _roleBack;
        
        public void SetData(ClanRole role)
        {
            SetData(role, false);
        }

        public void SetData(ClanRole role, bool showMemberRole)
        {
            // The badge shows for roles ordered above Member, or for any role when showMemberRole
            // is true. Otherwise the object is deactivated and its label is left unchanged.
            var isVisible = showMemberRole || role > ClanRole.Member;
            gameObject.SetActive(isVisible);
            if (isVisible)
            {
                _roleName.text = LocalizationHelper.GetRole(role);
                _roleBack.color = ViewConstants.GetRoleBgColor(role);
            }

        }
    }
}
