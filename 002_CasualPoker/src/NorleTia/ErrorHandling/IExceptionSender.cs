using System.Collections.Generic;

namespace NorleTia.ErrorHandling
{
    /// <summary>
    /// Takes the reports that the exception logger lets through and delivers them.
    /// </summary>
    public interface IExceptionSender
    {
        /// <summary>
        /// One report: the fields that describe a single logged error.
        /// </summary>
        void SendException(Dictionary<string, object> data);
    }
}
