/*
 * Stores a set of strings in one PlayerPrefs string, with each item followed by a comma. New items
 * are prepended, and membership is found by searching for the value plus its separator.
 */
using System;
using UnityEngine;

namespace CasualPoker.Storage
{
    public abstract class CookieStringSet : CookieKeys
    {
		private const string ITEM_SEPARATOR = ",";

        protected CookieStringSet() : base()
        { }

		protected static string[] GetAsArray(string keyName)
		{
            string items = PlayerPrefs.GetString(keyName, String.Empty);
            if (items.Length == 0) return new string[0];

			// Every item ends with the separator, so splitting leaves a trailing empty element:
			// "vk,fb," yields vk, fb and an empty string.
			return items.Split(new [] {ITEM_SEPARATOR[0]});
		}

		protected static bool Contains(string keyName, string value)
		{
			string items = PlayerPrefs.GetString(keyName, String.Empty);
			value = value + ITEM_SEPARATOR;

			return items.IndexOf(value, StringComparison.Ordinal) >= 0;
		}

        protected static bool Add(string keyName, string value)
		{
			string items = PlayerPrefs.GetString(keyName, String.Empty);
			value = value + ITEM_SEPARATOR;

			if (items.IndexOf(value, StringComparison.Ordinal) >= 0) return false;

			// Prepending keeps the trailing-separator format: adding fb to "vk," gives "fb,vk,".
			items = value + items;

			// None of these methods call PlayerPrefs.Save; callers decide when to flush, as
			// SocialCookies.SetInit does.
			PlayerPrefs.SetString(keyName, items);

            return true;
		}

        protected static bool Remove(string keyName, string value)
		{
			string items = PlayerPrefs.GetString(keyName, String.Empty);
			value = value + ITEM_SEPARATOR;

			if (items.IndexOf(value, StringComparison.Ordinal) < 0) return false;

			// Replace removes every occurrence of the value together with its separator.
			string newItems = items.Replace(value, String.Empty);

			PlayerPrefs.SetString(keyName, newItems);

            return true;
		}
    }
}
