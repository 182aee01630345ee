using System;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Heroes.Cards;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	/// <summary>
	/// The part of the abilities window that stores a hero's cards outside the hand.
	/// </summary>
	public interface IAbilityStorageView
	{
		event Action<AbilityData, bool> OnStartSwapCard;

		event Action<AbilityCard> OnRequestToOpenWindow;

		GameObject innerGO { get; }

		void Init(Action<Transform> scrollTo);

		void SetData(HeroCardData heroCardData, User user);

		void UpdateData(HeroCardData heroCardData);

		void OnFinishSwapCard();

		AbilityCard GetCard(string abilityId);

		void ScrollToCard(string abilityId);
	}
}
