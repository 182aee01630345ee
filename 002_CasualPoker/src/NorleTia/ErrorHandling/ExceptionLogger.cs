using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorleTia.ErrorHandling
{
    /// <summary>
    /// Listens to the engine log. Each message that passes the log filter and is not omitted as a
    /// repeat becomes a report for the sender. Dispose stops listening.
    /// </summary>
    public class ExceptionLogger : IDisposable
    {
        private const string KEY_VERSION = "version";
        private const string KEY_TYPE = "type";
        private const string KEY_MESSAGE = "message";
        private const string KEY_STACK_TRACE = "stackTrace";

        private readonly IExceptionSender _sender;
        private readonly string _gameVersion;
        private readonly int _maxSameExceptionCountInPeriod;
        private readonly float _sameExceptionPeriod;

        /// <summary>
        /// Per message and stack trace: when its current period began and how many were sent in it.
        /// </summary>
        private readonly Dictionary<string, SameExceptionCounter> _sameExceptions = new Dictionary<string, SameExceptionCounter>();

        private ILogFilter _logFilter;
        private bool _subscribed;

        /// <param name="sameExceptionPeriod">Seconds; the same message with the same stack trace is
        /// sent at most maxSameExceptionCountInPeriod times within this many seconds.</param>
        /// <param name="logFilter">Null lets every message through.</param>
        public ExceptionLogger(IExceptionSender sender, string gameVersion, int maxSameExceptionCountInPeriod,
            int sameExceptionPeriod, ILogFilter logFilter = null)
        {
            _sender = sender;
            _gameVersion = gameVersion;
            _maxSameExceptionCountInPeriod = maxSameExceptionCountInPeriod;
            _sameExceptionPeriod = sameExceptionPeriod;
            _logFilter = logFilter;

            Application.logMessageReceived += OnLogMessageReceived;
            _subscribed = true;
        }

        public void SetLogFilter(ILogFilter logFilter)
        {
            _logFilter = logFilter;
        }

        public void Dispose()
        {
            if (_subscribed)
            {
                Application.logMessageReceived -= OnLogMessageReceived;
                _subscribed = false;
            }
        }

        /// <summary>
        /// True when the same message with the same stack trace was already sent the allowed number
        /// of times in the current period. A message that is not omitted is counted here.
        /// </summary>
        protected virtual bool CanBeOmmitted(string message, string stackTrace, LogType type)
        {
            var key = message + "\n" + stackTrace;
            var now = Time.realtimeSinceStartup;

            SameExceptionCounter counter;
            if (!_sameExceptions.TryGetValue(key, out counter) || now - counter.periodStart >= _sameExceptionPeriod)
            {
                counter = new SameExceptionCounter { periodStart = now, count = 0 };
            }

            if (counter.count >= _maxSameExceptionCountInPeriod)
            {
                _sameExceptions[key] = counter;
                return true;
            }

            counter.count++;
            _sameExceptions[key] = counter;
            return false;
        }

        private void OnLogMessageReceived(string message, string stackTrace, LogType type)
        {
            if (_logFilter != null && !_logFilter.IsNeedToSend(message, stackTrace, type))
            {
                return;
            }

            if (CanBeOmmitted(message, stackTrace, type))
            {
                return;
            }

            var data = new Dictionary<string, object>
            {
                { KEY_VERSION, _gameVersion },
                { KEY_TYPE, type.ToString() },
                { KEY_MESSAGE, message },
                { KEY_STACK_TRACE, stackTrace }
            };
            _sender.SendException(data);
        }

        private struct SameExceptionCounter
        {
            public float periodStart;
            public int count;
        }
    }
}
