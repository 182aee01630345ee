/*
 * Tutor hint step for the battle scene: it parses an optional ability id and a list of highlight
 * places, then builds the transforms that the TAnyClick base highlights, the ability first and
 * then each place in the order given.
 */
using System.Collections.Generic;
using NorleTia;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Tutor;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.Abilities;
using TinyJSON;
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands {

public class TTutorBattleHint : TAnyClick {
	// data
	string _abilityId;
	List<BattleHint.EHighlightPlace> _highlightedPlaces;

	public TTutorBattleHint (TutorContext context, ProxyObject data) : base (context, data) {
	}

	protected override void Parse (ProxyObject data) {
		base.Parse (data);
		_abilityId = data.GetValueSave<string>("abilityId");
		_highlightedPlaces = new List<BattleHint.EHighlightPlace>();
		// A missing or non-array "highlightedPlaces" leaves the list empty; entries that parse to
		// undefined are dropped here, so GetHighlightTransforms never sees them.
		ProxyArray ps = data.GetSave("highlightedPlaces") as ProxyArray;
		if (ps != null) {
			foreach (var p in ps) {
				BattleHint.EHighlightPlace e = p.AsEnum<BattleHint.EHighlightPlace>();
				if (e != BattleHint.EHighlightPlace.undefined) {
					_highlightedPlaces.Add(e);
				}
			}
		}
	}

	protected override Transform[] GetHighlightTransforms () {
		List<Transform> trs = new List<Transform>();
		BattleSceneLogic bsl = TCommandsUtils.GetBattleSceneLogic();
		// Without a battle scene nothing can be looked up, so this returns null rather than an
		// empty array.
		if (bsl == null) {
			Log.Error("[TTutorBattleHint] battle scene logic is null");
			return null;
		}

		if (!string.IsNullOrEmpty(_abilityId)) {
			// An ability id not found among the player's abilities is logged and skipped, leaving
			// only the place transforms.
			Transform tr = GetAbilityTransform(_abilityId, bsl);
			if (tr != null) {
				trs.Add(tr);
			}
		}
		// Places are not deduplicated, so a place listed twice adds its transforms twice.
		foreach (BattleHint.EHighlightPlace p in _highlightedPlaces) {
			switch (p) {
				case BattleHint.EHighlightPlace.allAbilities:
					trs.Add(bsl.abilitiesAnimationContext.playerAbilities.transform);
				break;

				case BattleHint.EHighlightPlace.beforeDeal:
					trs.Add(bsl.beforeDealView.transform);
				break;

				case BattleHint.EHighlightPlace.heroAbility:
					// Besides adding four transforms (icon, its hint, avatar, hero name), this
					// case shows the icon's hint until any press, so building the list has a
					// visible side effect.
					HeroAbilityIcon ic = bsl.userHeroAbilityIcon;
					ic.menuHintHolder.ShowUntilAnyPress();
					trs.Add(ic.transform);
					trs.Add(ic.menuHintHolder.hint.transform);
					trs.Add(bsl.userInfo.avatar.cachedTransform);
					trs.Add(bsl.userInfo.heroName.cachedTransform);
				break;

				default:
					Log.Error("[TTutorBattleHint] unexpected highlight place: " + p);
				break;
			}
		}

		return trs.ToArray();
	}

	
	static Transform GetAbilityTransform (string abilityId, BattleSceneLogic bsl) {
		BAHandSlot h = bsl.abilitiesAnimationContext.playerAbilities.FindAbility(abilityId);
		if (h == null) {
			Log.Error("[TTutorBattleHint] can't find ability view");
			return null;
		}
		return h.transform;
	}
}

}
