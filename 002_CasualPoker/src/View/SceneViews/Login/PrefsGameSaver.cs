/*
 * Keeps login tokens in PlayerPrefs as a JSON map from server URL to token, so each server keeps
 * its own token. The constructor loads the map, falling back to an empty map when the stored value
 * is missing or cannot be parsed, and then moves a token between two fixed server URLs. Every read
 * and change uses the URL given at construction.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Storage;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Login
{
	public class PrefsGameSaver : ITokenSaver
	{
		private readonly string _serverUrl;

		private Dictionary<string, string> _savedTokens;

		public PrefsGameSaver(string serverUrl)
		{
			_serverUrl = serverUrl;
			// The default "{}" means an empty map when nothing has been saved yet.
			string tokenKey = PlayerPrefs.GetString(CookieKeys.LOGIN_TOKEN, "{}");
			try
			{
				Variant variant = JSON.Load(tokenKey);
				_savedTokens = variant.Make<Dictionary<string, string>>();
			}
			catch
			{
				_savedTokens = new Dictionary<string, string>();
			}

			CheckOldServerTokenMigration();
		}

		#region ITokenSaver
		public void SaveToken(string token)
		{
			_savedTokens[_serverUrl] = token;
			// The whole map is written back, so tokens for other servers are kept.
			string result = JSON.Dump(_savedTokens, EncodeOptions.NoTypeHints);
			PlayerPrefs.SetString(CookieKeys.LOGIN_TOKEN, result);
			PlayerPrefs.Save();
		}

		public void ClearToken()
		{
			// Only the in-memory map changes; the stored prefs are rewritten on the next
			// SaveToken.
			_savedTokens.Remove(_serverUrl);
		}

		public bool hasToken
		{
			get
			{
				return _savedTokens.ContainsKey(_serverUrl);
			}
		}
		#endregion

		public string savedUserToken
		{
			get
			{
				string savedToken;
				// Without a token, TryGetValue leaves the string null, so the property returns
				// null.
				_savedTokens.TryGetValue(_serverUrl, out savedToken);
				return savedToken;
			}
		}

		private void CheckOldServerTokenMigration()
		{
			CheckOldServerToken(
				"wss://game-api-old.example/ws-game-api",
				"wss://game-api-new.example/ws-game-api"
			);
		}

		private void CheckOldServerToken(string oldUrl, string newUrl)
		{
			if (oldUrl == newUrl)
				return;

			string token;
			// If the old URL holds a token, it is copied to the new URL unless the new URL already
			// has one; in that case an error is logged and the new token wins.
			if (!_savedTokens.TryGetValue(oldUrl, out token))
				return;

			if (_savedTokens.ContainsKey(newUrl))
			{
				NorleTia.Log.Error("[PrefsGameSaver] has token for old and new server");
			}
			else
			{
				NorleTia.Log.Trace($"[PrefsGameSaver] old token migration");
				_savedTokens.Add(newUrl, token);
			}

			// The old entry is removed in both cases. The change reaches PlayerPrefs only when
			// SaveToken next writes the map.
			bool removed = _savedTokens.Remove(oldUrl);
		}
	}
}
