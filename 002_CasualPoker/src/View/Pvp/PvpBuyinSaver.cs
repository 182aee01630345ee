using System;
using CasualPoker.Storage;
using UnityEngine;

namespace CasualPoker.View.Pvp
{
    /// <summary>
    /// Stores the last buy-in index as "userId|index", for example "42|3", so another user on the
    /// same device starts from index 0.
    /// </summary>
    public class PvpBuyinSaver
    {
        private const char SEPARATOR = '|';
        
        private readonly int _userId;

        public PvpBuyinSaver(int userId)
        {
            _userId = userId;
        }

        public int GetSavedBuyinIndex()
        {
            int result = 0;

            // Any parse failure, such as a non-numeric part, logs the exception and falls back to
            // index 0.
            try
            {
                var outputStr = PlayerPrefs.GetString(CookieKeys.LAST_BUY_IN_KEY, string.Empty);
                var separatorPos = outputStr.IndexOf(SEPARATOR);
                // No separator means nothing is saved or the value is malformed; index 0 is the
                // default.
                if (separatorPos < 0)
                {
                    return 0;
                }

                var savedUserId = int.Parse(outputStr.Substring(0, separatorPos));
                if (savedUserId == _userId)
                {
                    result = int.Parse(outputStr.Substring(separatorPos + 1));
                }
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                result = 0;
            }

            return result;
        }

        public void SaveIndex(int index)
        {
            var value = $"{_userId}{SEPARATOR}{index}";
            PlayerPrefs.SetString(CookieKeys.LAST_BUY_IN_KEY, value);
        }
    }
}
