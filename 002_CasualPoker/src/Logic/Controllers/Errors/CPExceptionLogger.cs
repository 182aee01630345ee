/*
 * Extends the exception logger so that messages containing a listed substring pass through only
 * once per logger instance. The first message matching an entry sets that entry's flag and goes on
 * to the base filter. Any later match returns true, marking the message as one that can be
 * omitted.
 */
using System;
using NorleTia.ErrorHandling;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Errors {
    public class CPExceptionLogger : ExceptionLogger {
        private static readonly string[] DDOS_EXCEPTIONS = {
            "Mesh '[NGUI]"
        };

        private bool[] isDdosSentOnce;

        public CPExceptionLogger(
            [JetBrains.Annotations.NotNull]IExceptionSender sender, 
            string gameVersion, 
            int maxSameExceptionCountInPeriod, 
            int sameExceptionPeriod,
            ILogFilter logFilter = null) : base(
            sender, 
            gameVersion, 
            maxSameExceptionCountInPeriod,
            sameExceptionPeriod,
            logFilter) {
            isDdosSentOnce = new bool[DDOS_EXCEPTIONS.Length];
        }

        protected override bool CanBeOmmitted(string message, string stackTrace, LogType type) {
            for (int i = 0; i < DDOS_EXCEPTIONS.Length; i++) {
                // The match is ordinal, so culture settings do not change which messages are
                // caught.
                int index = message.IndexOf(DDOS_EXCEPTIONS[i], StringComparison.Ordinal);
                if (index < 0) { continue; }
                
                if (isDdosSentOnce[i]) {
                    return true;
                }
                isDdosSentOnce[i] = true;
            }
            return base.CanBeOmmitted(message, stackTrace, type);
        }
    }
}
