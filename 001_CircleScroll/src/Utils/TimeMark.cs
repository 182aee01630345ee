/*
 * A one-shot countdown. Each mark stores its finish time as seconds since one static stamp and
 * stays active until the clock passes that time. Once expired it sets _isReady, so later checks
 * skip the clock, and zero or negative durations start out expired.
 */
using System;

namespace Utils {
    /// <summary>
    /// Simple oneway timer. Before checking TimeMark you can provide number of seconds after which TimeMark is considered to be inactive.
    /// elapsedSinceStart based.
    /// Example:
    /// 
    /// if (timeMark.isActive) {
    ///     // it's time has not passed yet
    /// }
    /// 
    /// </summary>
    public class TimeMark {
        /// <summary>
        /// A shared mark that is never active.
        /// </summary>
        public static readonly TimeMark empty = new TimeMark(0);

        /// <summary>
        /// Taken once when the type is initialized; every mark measures against it.
        /// </summary>
        static DateTime _startStamp = DateTime.UtcNow;
        readonly double _finishTimeMark;

        bool _isReady;

        public TimeMark(int secondsToFinish) : this((double)secondsToFinish) {
        }

        public TimeMark(float secondsToFinish) : this((double)secondsToFinish) {
        }

        public TimeMark(double secondsToFinish) {
            if (secondsToFinish <= 0) {
                _isReady = true;
            } else {
                // For example, with 10 seconds requested when 100 seconds have elapsed, the finish
                // mark is 110.
                _finishTimeMark = elapsedSinceStart + secondsToFinish;
            }
        }

        static double elapsedSinceStart {
            get { return (DateTime.UtcNow - _startStamp).TotalSeconds; }
        }

        public bool isActive {
            get {
                if (_isReady) {
                    return false;
                }

                if (_finishTimeMark <= elapsedSinceStart) {
                    _isReady = true;
                }

                return !_isReady;
            }
        }

        public float GetTimeToFinish() {
            return (float)GetTimeToFinishD();
        }

        public double GetTimeToFinishD() {
            if (_isReady) {
                return 0;
            }
            var timeLeft = _finishTimeMark - elapsedSinceStart;
            if (timeLeft < 0) {
                timeLeft = 0;
                _isReady = true;
            }
            return timeLeft;
        }

        public int GetTimeToFinishAsInt() {
            // Math.Round rounds halves to even by default, so 2.5 seconds left gives 2 and 3.5
            // gives 4.
            return (int)Math.Round(GetTimeToFinishD());
        }
    }
}
