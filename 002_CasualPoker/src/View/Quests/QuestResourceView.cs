/*
 * Resource view for quest rewards. Capsules show as an icon only, and ability rewards show a
 * card-back sprite picked by rarity. An any-ability reward uses ERarity.Undefined for that sprite.
 */
using CasualPoker.Model.Ability;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Res;
using CasualPoker.View.SceneViews.Common;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.Quests
{
    public class QuestResourceView : ResourceView
    {
        [SerializeField] protected UISprite _abilityIcon;

        protected override void InitObjects()
        {
            base.InitObjects();
            
            // Registers the ability icon with the base view's objects alongside the base set.
            AddObject(_abilityIcon.cachedGameObject);
        }

        protected override void ShowCapsule(CapsuleType ct)
        {
            _resComponent.gameObject.SetActive(true);
            _resComponent.ShowCapsuleOnlyIcon(ct);
        }

        protected override void ShowAbilityType(CardTypeResource atr)
        {
            ShowAbilityIcon(atr.rarity);
        }

        protected override void ShowAnyAbility(CardAnyResource car)
        {
            ShowAbilityIcon(ERarity.Undefined);
        }

        private void ShowAbilityIcon(ERarity rarity)
        {
            // The icon is activated first and then given the rarity's card-back sprite.
            _abilityIcon.cachedGameObject.SetActive(true);
            NGUIUtils.SetSprite(_abilityIcon, ViewConstants.GetAbilityBackSpriteName(rarity));
        }
    }
}
