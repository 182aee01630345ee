/*
 * Wraps one command from a server message and turns its payload into a typed DTO in two steps. The
 * constructor reads "cmd" and "status" right away and keeps the raw JSON, the parse context and
 * the moment of creation. A later call to TryParseCommand switches on the command type and builds
 * the matching ResponseDto subclass from the "data" part of the message. The parse context goes
 * only to the DTOs that take it, mostly battle messages. The stored creation time lets timer
 * messages count the time spent between receiving and parsing.
 */
using CasualPoker.Dto;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Arenas;
using CasualPoker.Dto.Response.BattleAbilities;
using CasualPoker.Dto.Response.BattleActions;
using CasualPoker.Dto.Response.BattleCommon;
using CasualPoker.Dto.Response.BattleRounds;
using CasualPoker.Dto.Response.Capsules;
using CasualPoker.Dto.Response.Clans;
using CasualPoker.Dto.Response.Events;
using CasualPoker.Dto.Response.GameStart;
using CasualPoker.Dto.Response.Heroes;
using CasualPoker.Dto.Response.Lobby;
using CasualPoker.Dto.Response.Main;
using CasualPoker.Dto.Response.News;
using CasualPoker.Dto.Response.Quests;
using CasualPoker.Dto.Response.Ratings;
using CasualPoker.Dto.Response.Social;
using CasualPoker.Model;
using UnityEngine;
using TinyJSON;
using CasualPoker.Dto.Response.Leagues;

namespace CasualPoker.Network.Responses {
    /// <summary>
    /// Holds enough state to delay parsing: the command type and status can be read before, or
    /// without, building the DTO.
    /// </summary>
    public class BaseResponse {
        /// <summary>
        /// Set once from the "cmd" string by matching an enum description; it alone chooses the
        /// switch case in TryParseCommand.
        /// </summary>
        public readonly CommandType.EClientCommand commandType;

        private readonly IParseContext _parseContext;
        private readonly Variant       _json;
        /// <summary>
        /// Measured with Time.realtimeSinceStartup, which is not scaled by Time.timeScale, so game
        /// pauses or slow motion do not distort the delay passed to timer DTOs.
        /// </summary>
        private readonly float         _creationTime;

        public BaseResponse(IParseContext parseContext, Variant jsonObject) {
            // Taken first, before any JSON is read, so the creation time sits as close as the
            // constructor allows to the moment the message arrived.
            _creationTime = Time.realtimeSinceStartup;
            _parseContext = parseContext;
            commandType   = EnumUtils.GetValueFromDescription<CommandType.EClientCommand>((string)jsonObject["cmd"]);
            // Stored as the raw string; nothing here checks its value, so an error status still
            // goes through the normal parsing path.
            status        = (string)jsonObject["status"];
            _json         = jsonObject;
        }

        /// <summary>
        /// Stays null until TryParseCommand runs, and is also null after that call when the command
        /// type has no case.
        /// </summary>
        public ResponseDto data   { get ; private set; }
        public string      status { get ; private set; }

        /// <summary>
        /// Must be called after construction for data to be filled; each call builds a new DTO and
        /// replaces the previous one.
        /// </summary>
        public void TryParseCommand() {
            // Only the "data" subobject is handed on, because "cmd" and "status" were already read
            // by the constructor.
            data = TryParseCommand(_json["data"]);
        }

        /// <summary>
        /// Returns one new DTO per call, chosen by commandType; some DTOs take extra arguments such
        /// as the command type, the parse context or a measured delay.
        /// </summary>
        private ResponseDto TryParseCommand(Variant jsonObject) {
            switch (commandType) {
                case CommandType.EClientCommand.StartSession: return new StartSessionResponseDto(jsonObject);
                case CommandType.EClientCommand.UserProfile: return new GetCurrentUserResponseDto(jsonObject);
                case CommandType.EClientCommand.UserProfileById: return new GetUserProfileByIdResponseDto(jsonObject);
                case CommandType.EClientCommand.UsersOnline: return new GetOnlineUsersResponseDto(jsonObject);
                case CommandType.EClientCommand.GameStartSuccessfull: return new BattleStartedResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameStartError: return new BattleStartFailedResponseDto(jsonObject);
                case CommandType.EClientCommand.GameStartUserRequest: return new GameStartUserRequestResponseDto(jsonObject);
                case CommandType.EClientCommand.GameStartUserStatus: return new GameStartUserStatusResponseDto(jsonObject);
                // GameState and GameNewRound share one DTO type, so commandType is passed in to
                // tell the two apart.
                case CommandType.EClientCommand.GameState:
                case CommandType.EClientCommand.GameNewRound: return new GetGameStateResponseDto(commandType, jsonObject, _parseContext);
                // Dealing cards and showing players' cards share one DTO, which gets the command
                // type to know which of the two it is.
                case CommandType.EClientCommand.GameDealCards:
                case CommandType.EClientCommand.GameCardsUsersShow: return new CardsImpactResponseDto(commandType, jsonObject, _parseContext);
                case CommandType.EClientCommand.GameAvailableActions: return new GetAvailableActionsResponseDto(jsonObject);
                case CommandType.EClientCommand.GameActionAllIn: return new AllInResponseDto(jsonObject);
                case CommandType.EClientCommand.GameActionCall: return new CallResponseDto(jsonObject);
                case CommandType.EClientCommand.GameActionCheck: return new CheckResponseDto(jsonObject);
                case CommandType.EClientCommand.GameActionFold: return new FoldResponseDto(jsonObject);
                case CommandType.EClientCommand.GameActionRaise: return new RaiseResponseDto(jsonObject);
                case CommandType.EClientCommand.GameRoundFinish: return new BattleRoundFinishResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameFinish: return new BattleFinishedResponseDto(jsonObject);
                case CommandType.EClientCommand.GameHistory: return new BattleHistoryResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameStageFlop: return new FlopResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameStageTurn: return new TurnResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameStageRiver: return new RiverResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameStageShowdown: return new ShowdownResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameAdditionalCard: return new AdditionalCardResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.DoActionAbility: return new DoActionAbilityResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameAbilityApplied: return new AbilityAppliedResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameAbilityToConfirm: return new AbilityConfirmResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.DoActionComposite: return new DoActionCompositeResponseDto(jsonObject, _parseContext);
                // Both ready-user commands build the same DTO, but commandType is not passed, so
                // the DTO gets no argument saying which one arrived.
                case CommandType.EClientCommand.GameReadyUsers:
                case CommandType.EClientCommand.GameBeforeDealReadyUsers: return new BattleReadyUsersResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.UserHeroesInfo: return new UserHeroesStateResponseDto(jsonObject);
                case CommandType.EClientCommand.AllHeroes: return new GetAllHeroesResponseDto(jsonObject);
                case CommandType.EClientCommand.AllArenas: return new GetAllArenasResponseDto(jsonObject);
                case CommandType.EClientCommand.AllCapsules: return new GetCapsuleTypesResponseDto(jsonObject);
                case CommandType.EClientCommand.GameHeroAbilityApplied: return new HeroAbilityAppliedResponseDto(jsonObject);
                case CommandType.EClientCommand.UserGiveup: return new UserGiveupResponseDto(jsonObject);
                case CommandType.EClientCommand.ProxyCommand: return new ProxyResponseDto(jsonObject);
                case CommandType.EClientCommand.GameTimers:
                    // Time between construction and this parse, in seconds; for example a response
                    // created at 12.00 s and parsed at 12.25 s gives 0.25 s, which the timers DTO
                    // receives.
                    var creationDelay = Time.realtimeSinceStartup - _creationTime;
                    return new TimersResponseDto(jsonObject, _parseContext, creationDelay);
                case CommandType.EClientCommand.GameActionTimeout: return new GameActionTimeoutResponseDto(jsonObject);
                case CommandType.EClientCommand.GameBetReturn: return new BetReturnResponseDto(jsonObject);
                case CommandType.EClientCommand.GameBankReturn: return new BankReturnResponseDto(jsonObject);
                case CommandType.EClientCommand.GameSpecialEvents: return new SpecialsResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.AllSettings: return new SettingsResponseDto(jsonObject);
                // The JSON payload is ignored here; a bare ResponseDto tagged with CommandOk is
                // enough to signal success.
                case CommandType.EClientCommand.CommandOk: return new ResponseDto(CommandType.EClientCommand.CommandOk);
                // The three error kinds share ErrorResponseDto and pass commandType so each kind
                // stays distinct.
                case CommandType.EClientCommand.ErrorGame:
                case CommandType.EClientCommand.ErrorException:
                case CommandType.EClientCommand.ErrorInfoUrgent: return new ErrorResponseDto(commandType, jsonObject);
                case CommandType.EClientCommand.UserEvents: return new EventsResponseDto(jsonObject);
                case CommandType.EClientCommand.AllBankCards: return new BankCardsResponseDto(jsonObject);
                case CommandType.EClientCommand.BankNeed: return new BankNeedResponseDto(jsonObject);
                case CommandType.EClientCommand.Ratings: return new GetRatingsResponseDto(jsonObject);
                case CommandType.EClientCommand.GameCardsCombination: return new BattleCardsCombinationDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.GameAnimations: return new BattleAnimationsResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.ClientSocialConflict: return new SocialConflictResponseDto(jsonObject);
                case CommandType.EClientCommand.ClientSocialFail: return new SocialFailResponceDto(jsonObject);
                case CommandType.EClientCommand.ClientSocialSuccess: return new SocialSuccessResponceDto(jsonObject);
                case CommandType.EClientCommand.TutorialInfo: return new TutorialInfoResponseDto(jsonObject);
                case CommandType.EClientCommand.UserOptionGetAll: return new OptionGetAllResponseDto(jsonObject);
                case CommandType.EClientCommand.NewsAll: return new NewsResponseDto(jsonObject);
                case CommandType.EClientCommand.NewsUpdate: return new UpdateResponseDto(jsonObject);
                case CommandType.EClientCommand.GameHint: return new GameHintResponseDto(jsonObject);
                case CommandType.EClientCommand.ClanProfile: return new ClanProfileResponseDto(jsonObject);
                // ClanSearch is the only case that uses ClanInfosResponseDto, yet it still passes
                // commandType, as that DTO's constructor expects it.
                case CommandType.EClientCommand.ClanSearch: return new ClanInfosResponseDto(commandType, jsonObject);
                case CommandType.EClientCommand.ClanTops: return new ClanTopsResponseDto(jsonObject);
                case CommandType.EClientCommand.ClanUsersStatus: return new ClanUsersStatusResponseDto(jsonObject);
                case CommandType.EClientCommand.ClanEventsGetList: return new ClanEventsResponseDto(jsonObject, _parseContext);
                case CommandType.EClientCommand.RewardSequence: return new RewardSequenceResponseDto(jsonObject);
                case CommandType.EClientCommand.AllLeagues: return new LeaguesResponseDto(jsonObject);
                case CommandType.EClientCommand.UserLeagueInfo: return new LeagueInfoResponseDto(jsonObject);
                // League lobby and league users share LeagueUsersResponseDto, which receives
                // commandType to tell them apart.
                case CommandType.EClientCommand.UserLeagueLobby:
                case CommandType.EClientCommand.UserLeagueUsers: return new LeagueUsersResponseDto(commandType, jsonObject);
                case CommandType.EClientCommand.QuestsAll: return new QuestsAllResponseDto(jsonObject);
                case CommandType.EClientCommand.UserPromos: return new BankPromosResponseDto(jsonObject);
                // Unhandled types fall through here, so callers must be ready for data to be null.
                default:
                    // Logs the raw "cmd" string from the stored JSON rather than the enum value,
                    // so the log shows exactly what the server sent.
                    Debug.LogError($"[BaseResponse] Unknown command: {(string)_json["cmd"]}");
                    return null;
            }
        }
    }
}
