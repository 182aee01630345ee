using System;
using System.Globalization;
using CasualPoker.Logic.Controllers.News;
using TinyJSON;

namespace CasualPoker.Dto.Response.Utils
{
    /// <summary>
    /// Reads one news entry: {"header", "text", "date", "buttonLabel", "type": "no"|"recommend"|
    /// "must", "imgUrl", "isNew"}. "date" is either seconds since 1970 (UTC) or a date text; both
    /// give local time. Missing fields default (type "no", no date).
    /// </summary>
    public static class NewsParseUtils
    {
        private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static NewsInfo PerseNewsInfo(this ProxyObject json)
        {
            return new NewsInfo(
                json.GetValueSave<string>("header"),
                json.GetValueSave<string>("text"),
                ParseDate(json.GetSave("date")),
                json.GetValueSave<string>("buttonLabel"),
                json.GetValueSave<NewsInfo.EType>("type"),
                json.GetValueSave<string>("imgUrl"),
                json.GetValueSave<bool>("isNew"));
        }

        private static DateTime ParseDate(Variant json)
        {
            if (json == null)
            {
                return default(DateTime);
            }
            if (json is ProxyNumber)
            {
                long seconds = json;
                return UNIX_EPOCH.AddSeconds(seconds).ToLocalTime();
            }
            return DateTime.Parse(json.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).ToLocalTime();
        }
    }
}
