/*
 * Groups commands with a session id for sending. One constructor wraps a single request in a new
 * list. The other keeps the caller's list itself, so later changes to that list show up here.
 */
using System.Collections.Generic;

namespace CasualPoker.Network.Requests
{
    public class RequestContainer
    {
        public string sid;

        public List<BaseRequest> commands;

        public RequestContainer(BaseRequest request, string sessionId)
        {
            commands = new List<BaseRequest>() { request };
            sid = sessionId;
        }

        public RequestContainer(List<BaseRequest> requests, string sessionId)
        {
            commands = requests;
            sid = sessionId;
        }
    }
}
