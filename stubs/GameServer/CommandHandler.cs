// Stand-in for the CasualPoker game server: answers a batch of client commands from the request, data.json and a small user state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    /// <summary>
    /// Reads {"sid":..,"commands":[{"id","time","cmd","data"}]} and writes
    /// {"timeExecTotal":"..","commands":{"&lt;request id&gt;":[{"cmd","status","data"}]}}.
    /// Users are kept by token in memory and in the state file; sessions live in memory only.
    /// </summary>
    public class CommandHandler
    {
        private const int ERROR_CODE_NOT_FOUND = 404;

        private readonly object _lock = new object();
        private readonly JsonObject _data;
        private readonly string _statePath;
        private readonly JsonObject _state;
        private readonly Dictionary<string, string> _sessionTokens = new Dictionary<string, string>();

        public CommandHandler(string dataPath, string statePath)
        {
            _data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
            _statePath = statePath;
            _state = File.Exists(statePath)
                ? JsonNode.Parse(File.ReadAllText(statePath)).AsObject()
                : new JsonObject { ["nextId"] = 1, ["users"] = new JsonObject() };
        }

        /// <summary>
        /// The reply message for one request message, or null when no command is answered.
        /// </summary>
        public string Handle(string message)
        {
            DateTime started = DateTime.UtcNow;
            JsonObject request;
            try
            {
                request = JsonNode.Parse(message).AsObject();
            }
            catch (Exception e)
            {
                Console.WriteLine("bad message: " + e.Message);
                return null;
            }
            string sid = Str(request["sid"]);
            var answers = new JsonObject();
            JsonArray commands = request["commands"] as JsonArray ?? new JsonArray();
            lock (_lock)
            {
                foreach (JsonNode command in commands)
                {
                    string cmd = Str(command["cmd"]);
                    JsonObject data = command["data"] as JsonObject ?? new JsonObject();
                    JsonObject answer = Answer(cmd, data, ref sid);
                    Console.WriteLine(answer == null ? cmd + " (no answer)" : cmd + " -> " + Str(answer["cmd"]));
                    if (answer != null)
                    {
                        string id = command["id"] == null ? "0" : command["id"].ToJsonString();
                        answers[id] = new JsonArray(answer);
                    }
                }
            }
            if (answers.Count == 0)
            {
                return null;
            }
            var reply = new JsonObject
            {
                ["timeExecTotal"] = (DateTime.UtcNow - started).TotalSeconds.ToString("0.000", CultureInfo.InvariantCulture),
                ["commands"] = answers
            };
            return reply.ToJsonString();
        }

        private JsonObject Answer(string cmd, JsonObject data, ref string sid)
        {
            switch (cmd)
            {
                case "session.start":
                    sid = Guid.NewGuid().ToString("N");
                    _sessionTokens[sid] = null;
                    return Ok("client.session.start", new JsonObject { ["sid"] = sid });
                case "user.create":
                    return Login(sid, CreateUser(Str(data["login"]) ?? string.Empty, Str(data["lang"])));
                case "user.login.byToken":
                    return Login(sid, FindUser(Str(data["token"])));
                case "user.profile":
                    return WithUser(sid, u => Ok("client.user.profile", Profile(u)));
                case "user.heroes.info":
                    return WithUser(sid, u => Ok("client.user.heroes.info", UserHeroes()));
                case "user.events":
                    return Ok("client.user.events", new JsonObject { ["listType"] = "all", ["events"] = new JsonObject() });
                case "bank.cards":
                    return Ok("client.bank.cards", _data["bank"].DeepClone());
                case "bank.buy.capsule":
                    return WithUser(sid, u => BuyCapsule(u, Str(data["name"])));
                case "user.promos":
                    return Ok("client.user.promos", new JsonObject { ["list"] = new JsonArray() });
                case "user.option.getAll":
                    return WithUser(sid, u => Ok("client.user.option.getAll", Options(u)));
                case "user.option.set":
                    return WithUser(sid, u => SetOption(u, Str(data["key"]), Str(data["value"])));
                case "rewardSequence.configuration":
                    return Ok("client.rewardSequence.configuration", new JsonObject
                    {
                        ["rewards"] = new JsonArray(),
                        ["nextExp"] = new JsonObject { ["epic"] = 0, ["capsule1"] = 0, ["capsule2"] = 0 }
                    });
                case "user.league.info":
                    return Ok("client.user.league.info", LeagueInfo());
                case "user.league.lobby":
                    return Ok("client.user.league.lobby", new JsonObject
                    {
                        ["idLeagueStarted"] = LeagueListId(),
                        ["users"] = new JsonArray()
                    });
                case "user.quests.all":
                    return Ok("client.user.quests.all", new JsonObject
                    {
                        ["timeRemainChange"] = 0,
                        ["timeRemainNew"] = 0,
                        ["maxQuests"] = 3,
                        ["quests"] = new JsonArray()
                    });
                case "systemCommands.exceptions.add":
                    Console.WriteLine("client exception report: " + Str(data["type"]) + ": " + Str(data["message"]));
                    return Ok("client.ok", new JsonObject());
                case "news.get":
                    return Ok("client.news.all", new JsonObject { ["list"] = new JsonArray() });
                case "game.heroes":
                    return Ok("client.game.heroes", _data["heroes"].DeepClone());
                case "game.arenas":
                    return Ok("client.game.arenas", _data["arenas"].DeepClone());
                case "game.capsules":
                    return Ok("client.game.capsules", _data["capsules"].DeepClone());
                case "game.leagues":
                    return Ok("client.game.leagues", _data["leagues"].DeepClone());
                case "settings.get":
                    JsonNode settings = _data["settings"].DeepClone();
                    settings["settings"]["dayNextRemain"] = SecondsToNextDay();
                    return Ok("client.settings.all", settings);
                default:
                    return null;
            }
        }

        private JsonObject Login(string sid, JsonObject user)
        {
            if (user == null)
            {
                return Error("user not found by token");
            }
            if (sid != null)
            {
                _sessionTokens[sid] = Str(user["token"]);
            }
            return Ok("client.user.profile", Profile(user));
        }

        private JsonObject WithUser(string sid, Func<JsonObject, JsonObject> answer)
        {
            string token;
            JsonObject user = sid != null && _sessionTokens.TryGetValue(sid, out token) ? FindUser(token) : null;
            return user == null ? Error("no user logged in for this session") : answer(user);
        }

        private JsonObject CreateUser(string name, string lang)
        {
            int id = (int)Num(_state["nextId"]);
            _state["nextId"] = id + 1;
            JsonObject newUser = _data["newUser"].AsObject();
            var user = new JsonObject
            {
                ["id"] = id,
                ["token"] = Guid.NewGuid().ToString("N"),
                ["name"] = name,
                ["lang"] = string.IsNullOrEmpty(lang) ? "en" : lang,
                ["heroId"] = (int)Num(_data["heroes"]["list"][0]["id"]),
                ["moneySoft"] = (int)Num(newUser["moneySoft"]),
                ["moneyDust"] = (int)Num(newUser["moneyDust"]),
                ["exp"] = 0,
                ["countGames"] = 0,
                ["countNameChanges"] = 0,
                ["registered"] = UnixNow(),
                ["options"] = new JsonObject()
            };
            _state["users"][Str(user["token"])] = user;
            Save();
            return user;
        }

        /// <summary>
        /// A capsule card of data.json's bank, paid in soft money: the capsule comes as a bonus event
        /// (client.user.events, shaped for CapsuleBonusEvent), which the client confirms.
        /// </summary>
        private JsonObject BuyCapsule(JsonObject user, string name)
        {
            foreach (JsonNode category in _data["bank"]["list"].AsArray())
            {
                foreach (JsonNode card in category["cards"].AsArray())
                {
                    if (Str(card["name"]) != name)
                    {
                        continue;
                    }
                    long price = Num(card["price"]["value"]);
                    if (Num(user["moneySoft"]) < price)
                    {
                        return Error("not enough money for " + name);
                    }
                    user["moneySoft"] = Num(user["moneySoft"]) - price;
                    int id = (int)Num(_state["nextId"]);
                    _state["nextId"] = id + 1;
                    Save();
                    var bonus = new JsonObject
                    {
                        ["id"] = id,
                        ["needConfirm"] = true,
                        ["params"] = new JsonObject { ["capsuleId"] = Num(card["bonus"]["capsuleId"]), ["bonuses"] = new JsonArray() }
                    };
                    return Ok("client.user.events", new JsonObject
                    {
                        ["listType"] = "partial",
                        ["events"] = new JsonObject { ["bonusCapsule"] = new JsonArray(bonus) }
                    });
                }
            }
            return Error("no bank card " + name);
        }

        private JsonObject FindUser(string token)
        {
            return token == null ? null : _state["users"][token] as JsonObject;
        }

        private JsonObject SetOption(JsonObject user, string key, string value)
        {
            if (key != null)
            {
                user["options"][key] = value;
                Save();
            }
            return null;
        }

        private void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(_statePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(_statePath, _state.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>
        /// Shaped for GetCurrentUserResponseDto: the top-level keys it reads (money, lang, socialNet, counts,
        /// idClan, exp, registerSince) plus the player record of BasicParseUtils.ParsePlayer (id, name, token,
        /// heroId, isPlaying, isTester, avatarUrl). socialNet must name a network SNManager knows (fb or vk).
        /// </summary>
        private static JsonObject Profile(JsonObject user)
        {
            int heroId = (int)Num(user["heroId"]);
            return new JsonObject
            {
                ["id"] = (int)Num(user["id"]),
                ["name"] = Str(user["name"]),
                ["token"] = Str(user["token"]),
                ["heroId"] = heroId,
                ["isPlaying"] = false,
                ["isTester"] = false,
                ["avatarUrl"] = string.Empty,
                ["lang"] = Str(user["lang"]),
                ["socialNet"] = "fb",
                ["moneySoft"] = (int)Num(user["moneySoft"]),
                ["moneyDust"] = (int)Num(user["moneyDust"]),
                ["countGames"] = (int)Num(user["countGames"]),
                ["countNameChanges"] = (int)Num(user["countNameChanges"]),
                ["idClan"] = 0,
                ["exp"] = Num(user["exp"]),
                ["registerSince"] = (int)(UnixNow() - Num(user["registered"]))
            };
        }

        /// <summary>
        /// Shaped for UserHeroesStateResponseDto: every hero of data.json with all its abilities
        /// opened and in the hand.
        /// </summary>
        private JsonObject UserHeroes()
        {
            var list = new JsonArray();
            foreach (JsonNode hero in _data["heroes"]["list"].AsArray())
            {
                var abilities = new JsonArray();
                foreach (JsonNode ability in hero["abilities"].AsArray())
                {
                    abilities.Add(Str(ability["id"]));
                }
                list.Add(new JsonObject
                {
                    ["heroId"] = (int)Num(hero["id"]),
                    ["isGetExpNextBattle"] = true,
                    ["heroHand"] = abilities.DeepClone(),
                    ["openedCards"] = abilities
                });
            }
            return new JsonObject { ["list"] = list };
        }

        private static JsonObject Options(JsonObject user)
        {
            var list = new JsonArray();
            foreach (KeyValuePair<string, JsonNode> option in user["options"].AsObject())
            {
                list.Add(new JsonObject { ["key"] = option.Key, ["value"] = Str(option.Value) });
            }
            return new JsonObject { ["list"] = list };
        }

        /// <summary>
        /// Shaped for LeagueInfoResponseDto: every user is in the first league; a league list runs
        /// for the league's duration, counted from the Unix epoch.
        /// </summary>
        private JsonObject LeagueInfo()
        {
            JsonNode league = _data["leagues"]["list"][0];
            long duration = Num(league["duration"]);
            return new JsonObject
            {
                ["idLeague"] = (int)Num(league["id"]),
                ["timeRemain"] = (int)(duration - UnixNow() % duration),
                ["idLeagueStarted"] = LeagueListId(),
                ["leaguesStats"] = new JsonArray()
            };
        }

        private int LeagueListId()
        {
            return (int)(UnixNow() / Num(_data["leagues"]["list"][0]["duration"]));
        }

        private static int SecondsToNextDay()
        {
            return (int)(86400 - UnixNow() % 86400);
        }

        private static long UnixNow()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private static JsonObject Ok(string cmd, JsonNode data)
        {
            return new JsonObject { ["cmd"] = cmd, ["status"] = "ok", ["data"] = data };
        }

        /// <summary>
        /// Shaped for ErrorResponseDto (client.error.game): the client shows its server error and
        /// restarts.
        /// </summary>
        private static JsonObject Error(string message)
        {
            Console.WriteLine("error: " + message);
            return new JsonObject
            {
                ["cmd"] = "client.error.game",
                ["status"] = "error",
                ["data"] = new JsonObject { ["code"] = ERROR_CODE_NOT_FOUND, ["message"] = message }
            };
        }

        private static long Num(JsonNode node)
        {
            return long.Parse(node.ToJsonString(), CultureInfo.InvariantCulture);
        }

        private static string Str(JsonNode node)
        {
            if (node == null)
            {
                return null;
            }
            JsonValue value = node as JsonValue;
            string s;
            return value != null && value.TryGetValue(out s) ? s : node.ToJsonString();
        }
    }
}
