/*
 * Static tracker of which ability cards are still new, stored as a string set under one
 * PlayerPrefs key. AddNewCard marks a card as new, and View clears that mark.
 */
using System;

using CasualPoker.Storage;

using UnityEngine;

namespace CasualPoker.Model.Ability 
{
	public sealed class CookieViewedCards : CookieStringSet
	{
		public CookieViewedCards()
		{
		}

		public static event Action<string> Changed;

		public static bool CheckAbilityIsNew(string cardName)
		{
			return Contains(CookieKeys.NEW_CARDS, cardName);
		}

		public static void AddNewCard(string cardName, bool save = false)
		{
			// Saving and the Changed event happen only when the set actually changed, so repeated
			// calls are silent.
			bool add = Add(CookieKeys.NEW_CARDS, cardName);
			if (add) {
				if (save) {
					PlayerPrefs.Save();
				}
				Changed.Fire(cardName);
			}
		}

		public static void View(string cardName, bool save = false)
		{
			bool remove = Remove(CookieKeys.NEW_CARDS, cardName);
			if (remove) {
				if (save) {
					PlayerPrefs.Save();
				}
				Changed.Fire(cardName);
			}
		}

		/// <summary>
		/// Contents are read before the key is deleted, so Changed can still fire for every card
		/// that was new.
		/// </summary>
		public static void Clear()
		{
			// remember
			var allArrString = GetAsArray(CookieKeys.NEW_CARDS);

			// reset
			PlayerPrefs.DeleteKey(CookieKeys.NEW_CARDS);
			PlayerPrefs.Save();

			// fire changed events
			foreach (var str in allArrString) {
				Changed.Fire(str);
			}
		}
	}
}
