using System.Collections.Generic;
using System.Linq;
using NorleTia.Analytics;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Analytics
{
    /// <summary>
    /// Receives the game's analytics events once initialised. There is no analytics service: each
    /// event is written to the log with the game version and the player's id.
    /// </summary>
    public class AnalyticsController : Singleton<AnalyticsController>
    {
        private AnalyticsContext _context;

        public void Init(AnalyticsContext context)
        {
            if (_context == null)
            {
                TrackGameEvent.OnEvent += OnEvent;
            }

            _context = context;
        }

        private void OnEvent(string eventName, Dictionary<string, object> parameters)
        {
            var text = string.Join(", ", parameters.Select(kv => kv.Key + "=" + kv.Value).ToArray());
            Debug.LogFormat("[Analytics] {0} ({1}) version={2} user={3}", eventName, text, _context.gameVersion,
                _context.userId);
        }
    }
}
