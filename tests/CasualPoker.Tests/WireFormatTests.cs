/*
 * Checks the names commands travel under in JSON. A request dumped in a RequestContainer carries
 * the session id, the command's description as cmd and the request's id. Every client command's
 * description maps back to the same enum value.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Request;
using CasualPoker.Model;
using CasualPoker.Network.Requests;
using TinyJSON;
using Xunit;

namespace CasualPoker.Tests
{
    public class WireFormatTests
    {
        [Fact]
        public void RequestBatchIsDumpedWithTheCommandsWireName()
        {
            var request = new BaseRequest(new BaseRequestDto(CommandType.EServerCommand.GetUserProfile));
            string json = JSON.Dump(new RequestContainer(request, "sid-1"), EncodeOptions.NoTypeHints);

            var batch = (ProxyObject)JSON.Load(json);
            Assert.Equal("sid-1", (string)batch["sid"]);
            var command = (ProxyObject)((ProxyArray)batch["commands"])[0];
            Assert.Equal(CommandType.EServerCommand.GetUserProfile.GetDescription(), (string)command["cmd"]);
            Assert.Equal(request.id, (int)command["id"]);
        }

        [Fact]
        public void ServerCommandNameIsReadBackFromItsDescription()
        {
            // The round trip over every value also fails if two values share one description.
            foreach (CommandType.EClientCommand value in EnumUtils.GetValues<CommandType.EClientCommand>())
                Assert.Equal(value, value.GetDescription().GetValueFromDescription<CommandType.EClientCommand>());
        }
    }
}
