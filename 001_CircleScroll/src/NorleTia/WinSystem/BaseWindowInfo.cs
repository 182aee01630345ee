/*
 * Describes a queued window request and orders requests: lower priority value first, and among
 * equal priorities the one queued earlier.
 */
using System;

namespace NorleTia.WinSystem {
    public abstract class BaseWindowInfo : IComparable<BaseWindowInfo>
    {
        private static int s_QueueCounter = 0;

        private int m_QueueNumber;

        protected BaseWindowInfo()
        {
        }

        public abstract WindowType windowType { get; }
        public abstract bool isUrgent { get; }
        protected abstract bool isSingle { get; }

        /// <summary>
        /// Non-urgent requests add 10000, so a non-urgent request sorts after an urgent one of the
        /// same window type.
        /// </summary>
        public int priority =>
            windowType.priority + (isUrgent ? 0 : 10000);

        /// <summary>
        /// Matches on window type. If the argument is single, any request of that type counts as
        /// equal; otherwise IsEqual decides, which is reference identity by default.
        /// </summary>
        public bool Equals(BaseWindowInfo info)
        {
            if (windowType != info.windowType)
                return false;

            if (info.isSingle)
                return true;

            return IsEqual(info);
        }

        public int CompareTo(BaseWindowInfo other)
        {
            if (priority < other.priority) return -1;

            if (other.priority < priority) return 1;

            if (m_QueueNumber < other.m_QueueNumber) return -1;

            if (other.m_QueueNumber < m_QueueNumber) return 1;

            return 0;
        }

        /// <summary>
        /// The counter is static, so numbers rise across all requests and record the order in which
        /// they were queued.
        /// </summary>
        public void OnAddedToTheQueue() {
            s_QueueCounter++;
            m_QueueNumber = s_QueueCounter;
        }

        protected virtual bool IsEqual(BaseWindowInfo info) {
            return this == info;
        }
    }
}
