using System.Collections.Generic;

namespace NorleTia.ErrorHandling
{
    /// <summary>
    /// Keeps reports in arrival order and sends them one after another: the next report goes out
    /// only after the subclass calls OnSendComplete for the previous one, and only while
    /// isReadyToSend holds.
    /// </summary>
    public abstract class QueueExceptionSender : IExceptionSender
    {
        private readonly Queue<Dictionary<string, object>> _queue = new Queue<Dictionary<string, object>>();
        private bool _isSending;

        public void SendException(Dictionary<string, object> data)
        {
            _queue.Enqueue(data);
            TryToSendNextData();
        }

        /// <summary>
        /// Delivers one report. The subclass calls OnSendComplete once it is delivered.
        /// </summary>
        protected abstract void Send(Dictionary<string, object> data);

        protected abstract bool isReadyToSend { get; }

        /// <summary>
        /// Sends the oldest report unless one is on its way, the queue is empty or the sender is
        /// not ready.
        /// </summary>
        protected void TryToSendNextData()
        {
            if (_isSending || _queue.Count == 0 || !isReadyToSend)
            {
                return;
            }

            _isSending = true;
            Send(_queue.Dequeue());
        }

        /// <summary>
        /// The report on its way was delivered; the next one goes out.
        /// </summary>
        protected void OnSendComplete()
        {
            _isSending = false;
            TryToSendNextData();
        }

        /// <summary>
        /// Forgets the report on its way (it is not resent), so the queue is no longer blocked by a
        /// reply that will never come.
        /// </summary>
        protected void ResetState()
        {
            _isSending = false;
        }
    }
}
