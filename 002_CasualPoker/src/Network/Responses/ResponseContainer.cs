/*
 * Parses one server reply into a total-execution-time string and a map of command groups. Each key
 * under "commands" is parsed as an integer, and its array entries become BaseResponse objects
 * whose payloads have not been parsed yet. Entries that are not JSON objects are skipped, and
 * groups left empty are not stored. The first constructor takes data that has already been parsed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CasualPoker.Dto;
using CasualPoker.Dto.Response;
using TinyJSON;

namespace CasualPoker.Network.Responses {
    public class ResponseContainer {
        private const string TIME_EXEC_TOTAL_KEY = "timeExecTotal";
        private const string COMMANDS_KEY        = "commands";

        public ResponseContainer(string timeExecTotal, Dictionary<int, List<BaseResponse>> commands) {
            this.timeExecTotal = timeExecTotal;
            this.commands      = commands;
        }

        public ResponseContainer(IParseContext pc, ProxyObject responseObject) {
            timeExecTotal = (string)responseObject[TIME_EXEC_TOTAL_KEY];
            ParseCommands(pc, responseObject[COMMANDS_KEY]);
        }

        public Dictionary<int, List<BaseResponse>> commands      { get ; private set; }
        public string                              timeExecTotal { get ; private set; }

        private void ParseCommands(IParseContext pc, Variant variant) {
            commands = new Dictionary<int, List<BaseResponse>>();
            // Each key is turned into a number with int.Parse, so a key that is not an integer
            // throws FormatException, and this catch block does not handle it.
            foreach (KeyValuePair<string, Variant> json in (ProxyObject)variant) {
                var proxyArray = json.Value as ProxyArray;
                var responses  = new List<BaseResponse>();
                for (int i = 0; i < proxyArray.Count; i++) {
                    try {
                        if (!CheckCommandFormat(proxyArray[i])) { continue; }
                        responses.Add(new BaseResponse(pc, proxyArray[i]));
                    }
                    catch (InvalidDataContractException ex) {
                        DebugUtils.LogException(ex.Message);
                    }
                }
                // Groups with no valid command are left out, so each stored list has at least one
                // response.
                if (responses.Count > 0) {
                    commands.Add(int.Parse(json.Key), responses);
                }
            }
        }

        private bool CheckCommandFormat(Variant json) {
            var jsonObject = json as ProxyObject;
            return jsonObject != null;
        }
    }
}
