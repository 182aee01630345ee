using UnityEngine;

namespace NorleTia.ErrorHandling
{
    /// <summary>
    /// Default filter: only errors, failed asserts and exceptions are reported; plain messages and
    /// warnings are not.
    /// </summary>
    public class DefLogFilter : ILogFilter
    {
        public bool IsNeedToSend(string message, string stackTrace, LogType type)
        {
            switch (type)
            {
                case LogType.Error:
                case LogType.Assert:
                case LogType.Exception:
                    return true;
                default:
                    return false;
            }
        }
    }
}
