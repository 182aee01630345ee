/*
 * Scenario-configured highlight that is looked up by name when a click step starts. Parse turns a
 * JSON array into these entries. TryToCreateHighlightedObject resolves the name to scene
 * transforms and wraps each one in a TVShowData.HighlightedObject.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using CasualPoker.Logic.Tutor.View;
using CasualPoker.View.Leagues.LeagueRatings;
using CasualPoker.View.Windows;
using TinyJSON;
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands
{
	public class TCustomHighlightedObject
	{
		public string name;
		public bool isClickable;
		public bool isHintObj;

		public TCustomHighlightedObject() {}

		public static TCustomHighlightedObject[] Parse(ProxyArray arr)
		{
			// Returns null for a missing or empty array, which TBaseClick treats as no custom
			// objects.
			if (arr == null || arr.Count == 0) return null;
			return arr.Make<TCustomHighlightedObject[]>();
		}

		public TVShowData.HighlightedObject[] TryToCreateHighlightedObject(MainController mc)
		{
			Transform[] transforms = TryFindTransform(mc);
			if (transforms == null || transforms.Length == 0) return null;

			TVShowData.HighlightedObject[] highlightedObjects = new TVShowData.HighlightedObject[transforms.Length];
			for (int i = 0; i < highlightedObjects.Length; i++)
			{
				highlightedObjects[i] = new TVShowData.HighlightedObject(transforms[i], isClickable);
				// Only the first transform is marked as the hint object, even when several are
				// found.
				highlightedObjects[i].isHintObj = isHintObj && i == 0;
			}

			return highlightedObjects;
		}

		private Transform[] TryFindTransform(MainController mc)
		{
			// An unknown name logs an error and gives null, so it adds no highlight.
			switch (name)
			{
				case "leagueRatingCurrentUserCups":
					return GetLeagueRatingCurrentUserTransforms(true, false);
				case "leagueRatingCurrentUserPoints":
					return GetLeagueRatingCurrentUserTransforms(false, true);
				case "buyingAbility":
					var t1 = TCommandsUtils.GetAbilityTransformForBuying(mc);
					return new [] {t1};
			}

			NorleTia.Log.Error("[TCustomHighlightedObject] unknown name: " + name);
			return null;
		}

		/// <summary>
		/// Keeps the children of the user's rating slot except the excluded names. For example,
		/// showCups true and showPointsAndAvatar false drop Name, Points and Avatar.
		/// </summary>
		private static Transform[] GetLeagueRatingCurrentUserTransforms(bool showCups, bool showPointsAndAvatar)
		{
			List<Transform> result;

			try
			{
				LRWindow window = PokerWinUtils.GetWindow(EWindowType.LeagueRating) as LRWindow;
				Transform userView = window.GetUserSlot();
				var slotParent = userView.transform.Find("ContentParent/ContentPrefab(Clone)/LRPlayerSlot(Clone)");

				var showCupsNames = new List<string>();
				if (!showCups)
				{
					showCupsNames.Add("UserView");
					showCupsNames.Add("fx");
					showCupsNames.Add("RewardParent");
				}

				if (!showPointsAndAvatar)
				{
					showCupsNames.Add("Name");
					showCupsNames.Add("Points");
					showCupsNames.Add("Avatar");
				}

				result = new List<Transform>();
				foreach (Transform child in slotParent)
				{
					if (showCupsNames.Contains(child.name)) continue;
					result.Add(child);
				}
			}
			catch (Exception e)
			{
				// Any failure in finding the window or the slot path is logged and yields null
				// instead of throwing.
				Debug.LogException(e);
				result = null;
			}

			return result?.ToArray();
		}
	}
}
