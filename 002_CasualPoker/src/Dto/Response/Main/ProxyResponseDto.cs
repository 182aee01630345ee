/*
 * Decodes a command relayed from another player. It records the sender id and turns the nested
 * "proxyCommand" object into a typed BaseProxyCommand, of which only the emoji kind is built.
 */
using CasualPoker.Dto.Response.Main;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Battle.Proxy;
using TinyJSON;

namespace CasualPoker.Dto.Response.Main {
    public class ProxyResponseDto : ResponseDto {
        public readonly int senderId;
        public readonly BaseProxyCommand proxyCommand;

        public ProxyResponseDto(Variant data) : base(CommandType.EClientCommand.ProxyCommand) {
            senderId = data["senderId"];
            proxyCommand = ParseCommand(data["proxyCommand"] as ProxyObject);
        }

        /// <summary>
        /// Returns null when the object is absent, when its commandType string does not parse to
        /// EProxyCommand, or when the parsed type has no case below. Callers must therefore handle
        /// a null proxyCommand.
        /// </summary>
        private static BaseProxyCommand ParseCommand(ProxyObject data) {
            if (data == null) {
                return null;
            }

            EProxyCommand commandType;
            if (!StringUtils.TryParseEnum((string)data["commandType"], out commandType)) {
                return null;
            }

            switch (commandType) {
                case EProxyCommand.Emoji:
                    return ParseEmoji(data);
            }

            return null;
        }

        private static BaseProxyCommand ParseEmoji(ProxyObject data) {
            var emojiType = StringUtils.ParseEnum<EmojiProxyCommand.E_EmojiType>((string)data["emojiType"]);
            return new EmojiProxyCommand(emojiType);
        }
    }
}
