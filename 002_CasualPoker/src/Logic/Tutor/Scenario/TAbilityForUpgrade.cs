/*
 * Chooses abilities for the tutorial's ability-swap step: a newly opened ability not yet in hand,
 * and an in-hand ability to replace. Each search first tries the hero's entry in
 * settings.tutorialAbilityInfos and falls back to a generic rule when that entry is missing or
 * doesn't fit; IsHasNewAbilityToUse combines both into one yes/no.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario {
public static class TAbilityForUpgrade {
	// consts
	const int MAX_ABILITIES_IN_HAND = 6;


	// Methods:
	//	bool IsHasNewAbilityToUse (MainController mc)
	//	AbilityData FindNewAbilityToUse (MainController mc)
	//	AbilityData FindAbilityToSwap (MainController mc)


	//--
	// IsHasNewAbilityToUse
	public static bool IsHasNewAbilityToUse (MainController mc) {
		UserHeroData uh = mc.userController.user.currentHero;
		// With six hand slots, at least seven opened abilities are needed: 6 opened gives false at
		// once, 7 goes on to the searches.
		bool isAbilitiesFilled = uh.openedAbilities.Length >= MAX_ABILITIES_IN_HAND + 1;
		if ( !isAbilitiesFilled )
			return false;
		AbilityData ao = FindNewAbilityToUse(mc);
		if ( ao == null )
			return false;
		AbilityData dh = FindAbilityToSwap(mc);
		if ( dh == null )
			return false;
		return true;
	}


	//--
	// FindNewAbilityToUse
	public static AbilityData FindNewAbilityToUse (MainController mc) {
		UserHeroData uh = mc.userController.user.currentHero;
		HeroCardData ch = new HeroCardData (uh, mc.gameDataController);

		// try use hardcoded configs
		string a = GetAbilityToUse(uh.heroId, mc.gameDataController.settings);
		if (a != null) {
			AbilityData ad;
			if (ch.hero.allAbilities.TryGetValue(a, out ad)) {
				if ( ch.userData.IsOpened(a) && !uh.IsInHand(a) )
					return ad;
				Debug.LogWarning("[TAbilityForUpgrade] can't use hardcoded ability: " + a);
			} else {
				Debug.LogWarning("[TAbilityForUpgrade] wrong hardcoded use ability id: " + a);
			}
		}
		
		// search first opened and not in hand
		foreach ( var pa in ch.hero.allAbilities ) {
			if ( ch.userData.IsOpened(pa.Key) && !uh.IsInHand(pa.Key) )
				return pa.Value;
		}
		Debug.LogWarning("[TAbilityForUpgrade] FindAbilityToOpen - nothing found");
		return null;
	}


	//--
	// FindAbilityToSwap
	public static AbilityData FindAbilityToSwap (MainController mc) {
		UserHeroData uh = mc.userController.user.currentHero;
		HeroCardData ch = new HeroCardData (uh, mc.gameDataController);

		// try use hardcoded configs
		string a = GetAbilityToSwap (uh.heroId, mc.gameDataController.settings);
		if (a != null) {
			AbilityData ad;
			if (ch.hero.allAbilities.TryGetValue(a, out ad)) {
				if ( ch.userData.IsOpened(a) && uh.IsInHand(a) )
					return ad;
				Debug.LogWarning("[TAbilityForUpgrade] can't use hardcoded ability: " + a);
			} else {
				Debug.LogWarning("[TAbilityForUpgrade] wrong hardcoded swap ability id: " + a);
			}
		}

		// Fallback is the ability in the first hand slot; this needs a non-empty hand whose first
		// id exists in allAbilities, or the indexing throws.
		return ch.hero.allAbilities[uh.heroHand[0]];
	}

	
	static string GetAbilityToUse (int heroId, SettingsData s) {
		var mi = FindInfo (heroId, s);
		if (mi != null)
			return mi.Value.toAbility;
		return null;
	}

	static string GetAbilityToSwap (int heroId, SettingsData s) {
		var mi = FindInfo (heroId, s);
		if (mi != null)
			return mi.Value.fromAbility;
		return null;
	}

	/// <summary>
	/// Returns the first entry whose heroId matches, so with duplicates the earlier one wins; a
	/// null list or no match gives null.
	/// </summary>
	static SettingsData.TutorialAbilityInfo? FindInfo (int heroId, SettingsData s) {
		if (s.tutorialAbilityInfos == null)
			return null;
		foreach ( var mi in s.tutorialAbilityInfos) {
			if (mi.heroId == heroId)
				return mi;
		}
		return null;
	}
}

}
