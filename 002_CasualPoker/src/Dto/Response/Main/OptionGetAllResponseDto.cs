/*
 * Turns the server's option list into a key-to-value string dictionary; a missing or empty "list"
 * array leaves the dictionary empty rather than null.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Main {
    public class OptionGetAllResponseDto : ResponseDto {
        public readonly Dictionary<string, string> options;

        public OptionGetAllResponseDto(Variant data) : base(CommandType.EClientCommand.UserOptionGetAll) {
            options = new Dictionary<string, string>();
            var list = data["list"] as ProxyArray;
            if (list != null && list.Count > 0) {
                for (int i = 0; i < list.Count; ++i) {
                    var jOption = list[i];
                    // Dictionary.Add throws on a repeated key, so two entries sharing a key abort
                    // construction.
                    options.Add(jOption["key"], jOption["value"]);
                }
            }
        }
    }
}
