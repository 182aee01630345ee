/*
 * Envelope for one outgoing command, serialized by TinyJSON. cmd comes from the command's
 * description, and data is either the DTO or its override object. Each instance takes the next id
 * from a static counter and records a UTC timestamp with its offset.
 */
using System;
using CasualPoker.Dto.Request;
using TinyJSON;

namespace CasualPoker.Network.Requests
{
    public class BaseRequest
    {
        [Include]
        public string cmd => _data.command.GetDescription();

        [Include]
        public object data
        {
            get
            {
                // An override object replaces the whole DTO in the payload, so none of the DTO's
                // own fields are sent in that case.
                if(_data.overrideJsonData != null)
                {
                    return _data.overrideJsonData;
                }
                return _data;
            }
        }

        public int id;
        public string time;

        [Exclude]
        public BaseRequestDto reqData => _data;

        [Exclude]
        private BaseRequestDto _data;

        /// <summary>
        /// Shared by all instances, so ids keep increasing across every request made in the
        /// process; the first request gets id 1.
        /// </summary>
        private static int _sIdCounter = 0;

        public BaseRequest(BaseRequestDto data)
        {
            _data = data;
            time = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:sszzz");
            _sIdCounter++;
            id = _sIdCounter;
        }
    }
}
