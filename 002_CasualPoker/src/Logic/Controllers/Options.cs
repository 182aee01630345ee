/*
 * Caches the user's option key-value pairs sent by the server and writes changes back to it. The
 * constructor registers the handler for the full option list, GetAllOptions requests that list,
 * and each reply replaces the whole cache and raises OnOptionsUpdated.
 */
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Request.Main;
using static CasualPoker.Model.CommandType;
using System;
using System.Collections.Generic;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response.Main;

namespace CasualPoker.Logic.Controllers
{
    public class Options
    {
        Dictionary<string, string> _data;
        readonly ICommandDispatcher _dispatcher;

        public event Action OnOptionsUpdated;
        
        public Options(ICommandDispatcher d)
        {
            _dispatcher = d;
            _dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.UserOptionGetAll, HandleResponse);
        }

        public void GetAllOptions()
        {
            BaseRequestDto r = new BaseRequestDto(EServerCommand.UserOptionGetAll);
            _dispatcher.SendCommand(r);
        }

        public string GetValue(string key)
        {
            // Before the first reply arrives there is no cache, so every key reads as null, the
            // same as a missing key.
            if (_data == null)
                return null;

            string value;
            _data.TryGetValue(key, out value);
            return value;
        }

        public void SetValue(string key, string value)
        {
            // Equal values, including null against null, send nothing. Otherwise the cache is
            // changed at once and the request is sent, with no wait for the server.
            if (GetValue(key) == value)
                return;

            _data[key] = value;
            
            OptionSetRequestDto r = new OptionSetRequestDto(key, value);
            _dispatcher.SendCommand(r);
        }

        void HandleResponse(ResponseDto dto)
        {
            OptionGetAllResponseDto resp = dto as OptionGetAllResponseDto;
            // The reply's dictionary replaces the cache as a whole; local changes not present in
            // it are lost.
            _data = resp.options;
            OnOptionsUpdated.Fire();
        }
    }
}
