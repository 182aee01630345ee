using UnityEngine;

namespace NorleTia.ErrorHandling
{
    /// <summary>
    /// Decides which engine log messages are worth a report.
    /// </summary>
    public interface ILogFilter
    {
        bool IsNeedToSend(string message, string stackTrace, LogType type);
    }
}
