/*
 * Handler registration per EClientCommand comes in two forms, ResponseDto handlers and
 * BaseResponse handlers, and each form has a matching unregister call. The bool results report
 * whether the registration or removal took effect.
 */
using System;
using CasualPoker.Dto.Response;
using static CasualPoker.Model.CommandType;
using CasualPoker.Network.Responses;

namespace CasualPoker.Logic.Controllers
{
    public interface ICommandRegistrator
    {
        bool RegisterCommandHandler(EClientCommand type, Action<ResponseDto> handler);
        bool UnregisterCommandHandler(EClientCommand type, Action<ResponseDto> handler);
        bool RegisterBaseHandler(EClientCommand type, Action<BaseResponse> handler);
        bool UnregisterBaseHandler(EClientCommand type, Action<BaseResponse> handler);
    }
}
