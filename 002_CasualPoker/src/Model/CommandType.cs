/*
 * Defines two command catalogues. Each member pairs a fixed integer with a dotted text key in a
 * DescriptionAttribute. The two enums do not share numbering. The same key suffix often sits at
 * different numbers, such as UserLeagueInfo at 0x10 in one and 0x23 in the other, so only the key
 * text lines the two lists up. Undefined is zero in both and carries no key, so a
 * default-initialised variable of either type holds it.
 */
using System.ComponentModel;

namespace CasualPoker.Model
{
  /// <summary>
  /// Holds no state and serves only as a container for the two nested enums, reached as
  /// CommandType.EClientCommand and CommandType.EServerCommand.
  /// </summary>
  public class CommandType
  {
    /// <summary>
    /// Client-side list, numbered 0x01 through 0x4D with no gaps after Undefined. Every key starts
    /// with "client.", and for many entries the rest of the key repeats a key in EServerCommand,
    /// such as client.user.profile and user.profile.
    /// </summary>
    public enum EClientCommand
    {
      /// <summary>
      /// Zero value with no Description, so a cast from the integer 0 lands here, and asking it for
      /// a DescriptionAttribute finds none.
      /// </summary>
      Undefined = 0x00000,

      /// <summary>
      /// Reply-status keys, one client.ok and three under client.error; none of them has a
      /// counterpart in EServerCommand.
      /// </summary>
      [Description("client.ok")]
      CommandOk = 0x00001,
      [Description("client.error.game")]
      ErrorGame = 0x00002,
      [Description("client.error.exception")]
      ErrorException = 0x00003,
      [Description("client.error.infoUrgent")]
      ErrorInfoUrgent = 0x00004,

      /// <summary>
      /// Key client.session.start matches session.start in EServerCommand, yet the numbers differ:
      /// 0x05 here and 0x01 there.
      /// </summary>
      [Description("client.session.start")]
      StartSession = 0x00005,

      /// <summary>
      /// The user and users keys differ by one letter: client.user.profile is UserProfile, while
      /// client.users.profile is UserProfileById. Check the exact text when adding or matching
      /// keys.
      /// </summary>
      [Description("client.user.profile")]
      UserProfile = 0x00006,
      [Description("client.users.profile")]
      UserProfileById = 0x00007,
      [Description("client.user.events")]
      UserEvents = 0x00008,
      [Description("client.users.online")]
      UsersOnline = 0x00009,

      /// <summary>
      /// Keys under client.game for history, state, heroes, arenas, capsules and leagues come
      /// first. Three client.user.league keys follow, and they mirror user.league.info, lobby and
      /// users in the server enum.
      /// </summary>
      [Description("client.game.history")]
      GameHistory = 0x0000A,
      [Description("client.game.state")]
      GameState = 0x0000B,
      [Description("client.game.heroes")]
      AllHeroes = 0x0000C,
      [Description("client.game.arenas")]
      AllArenas = 0x0000D,
      [Description("client.game.capsules")]
      AllCapsules = 0x0000E,
      [Description("client.game.leagues")]
      AllLeagues = 0x0000F,
      [Description("client.user.league.info")]
      UserLeagueInfo = 0x00010,
      [Description("client.user.league.lobby")]
      UserLeagueLobby = 0x00011,
      [Description("client.user.league.users")]
      UserLeagueUsers = 0x00012,

      [Description("client.settings.all")]
      AllSettings = 0x00013,

      /// <summary>
      /// The part after "client." does not always equal a server key: client.bank.need here pairs
      /// with no server key of that text, since EServerCommand has bank.need.money.
      /// </summary>
      [Description("client.bank.cards")]
      AllBankCards = 0x00014,
      [Description("client.user.promos")]
      UserPromos = 0x00015,
      [Description("client.bank.need")]
      BankNeed = 0x00016,

      [Description("client.user.heroes.info")]
      UserHeroesInfo = 0x00017,

      /// <summary>
      /// Only client.game.start.user.request has a server twin; the ok, error and user.status keys
      /// appear in this enum alone.
      /// </summary>
      [Description("client.game.start.ok")]
      GameStartSuccessfull = 0x00018,
      [Description("client.game.start.error")]
      GameStartError = 0x00019,
      [Description("client.game.start.user.request")]
      GameStartUserRequest = 0x0001A,
      [Description("client.game.start.user.status")]
      GameStartUserStatus = 0x0001B,
      [Description("client.game.specials")]
      GameSpecialEvents = 0x0001C,

      /// <summary>
      /// Round and in-hand keys, all under client.game.action, run unbroken from 0x1D to 0x38.
      /// </summary>
      [Description("client.game.action.roundNew")]
      GameNewRound = 0x0001D,
      [Description("client.game.action.roundFinish")]
      GameRoundFinish = 0x0001E,
      /// <summary>
      /// Member name and key differ here, and for GameReadyUsers with statusBeforeDeal below.
      /// Searching by member name will not turn up the key text.
      /// </summary>
      [Description("client.game.action.doActionPoker")]
      GameAvailableActions = 0x0001F,
      [Description("client.game.action.doActionAbility")]
      DoActionAbility = 0x00020,
      [Description("client.game.action.doActionComposite")]
      DoActionComposite = 0x00021,
      [Description("client.game.action.doActionAbilityConfirm")]
      GameAbilityToConfirm = 0x00022,
      [Description("client.game.action.statusBeforeDeal")]
      GameReadyUsers = 0x00023,
      [Description("client.game.action.statusBeforeDealConfirmed")]
      GameBeforeDealReadyUsers = 0x00024,
      [Description("client.game.action.userAbility")]
      GameAbilityApplied = 0x00025,
      [Description("client.game.action.heroAbility")]
      GameHeroAbilityApplied = 0x00026,
      [Description("client.game.action.dealCards")]
      GameDealCards = 0x00027,
      [Description("client.game.action.stateFlop")]
      GameStageFlop = 0x00028,
      [Description("client.game.action.stateTurn")]
      GameStageTurn = 0x00029,
      [Description("client.game.action.stateRiver")]
      GameStageRiver = 0x0002A,
      [Description("client.game.action.stateShowdown")]
      GameStageShowdown = 0x0002B,
      [Description("client.game.action.boardCardsNew")]
      GameAdditionalCard = 0x0002C,
      /// <summary>
      /// These five user* keys (allin, call, check, fold, raise) mirror the five game.action keys
      /// in the server enum, with "user" added to the last segment.
      /// </summary>
      [Description("client.game.action.userAllin")]
      GameActionAllIn = 0x0002D,
      [Description("client.game.action.userCall")]
      GameActionCall = 0x0002E,
      [Description("client.game.action.userCheck")]
      GameActionCheck = 0x0002F,
      [Description("client.game.action.userFold")]
      GameActionFold = 0x00030,
      [Description("client.game.action.userRaise")]
      GameActionRaise = 0x00031,
      [Description("client.game.action.userDisconnect")]
      GameUserDisconnected = 0x00032,
      [Description("client.game.action.userLeaveGame")]
      GameUserLeftGame = 0x00033,
      [Description("client.game.action.userGiveup")]
      UserGiveup = 0x00034,
      [Description("client.game.action.betReturn")]
      GameBetReturn = 0x00035,
      [Description("client.game.action.betBankReturn")]
      GameBankReturn = 0x00036,
      [Description("client.game.action.cardsCombination")]
      GameCardsCombination = 0x00037,
      [Description("client.game.action.cardsUsersShow")]
      GameCardsUsersShow = 0x00038,
      [Description("client.game.animations")]
      GameAnimations = 0x00039,

      [Description("client.game.finish")]
      GameFinish = 0x0003A,

      [Description("client.tops.info")]
      Ratings = 0x0003B,

      /// <summary>
      /// Pairs with notify.user2user in the server enum, whose member is named GameProxyCommand
      /// rather than ProxyCommand.
      /// </summary>
      [Description("client.notify.user2user")]
      ProxyCommand = 0x0003C,

      [Description("client.game.timers")]
      GameTimers = 0x0003D,
      [Description("client.game.action.timeoutAction")]
      GameActionTimeout = 0x0003E,

      [Description("client.social.conflict")]
      ClientSocialConflict = 0x0003F,
      [Description("client.social.fail")]
      ClientSocialFail = 0x00040,
      [Description("client.social.success")]
      ClientSocialSuccess = 0x00041,

      [Description("client.user.tutorialInfo")]
      TutorialInfo = 0x00042,

      [Description("client.user.option.getAll")]
      UserOptionGetAll = 0x00043,

      [Description("client.news.all")]
      NewsAll = 0x00044,
      [Description("client.news.update")]
      NewsUpdate = 0x00045,

      [Description("client.user.quests.all")]
      QuestsAll = 0x00046,

      [Description("client.game.hint")]
      GameHint = 0x00047,

      /// <summary>
      /// The five clan keys here (profile, search, users.status, events.getList, tops) all reappear
      /// without the prefix in the server enum's larger clan block.
      /// </summary>
      [Description("client.clan.profile")]
      ClanProfile = 0x00048,

      [Description("client.clan.search")]
      ClanSearch = 0x00049,

      [Description("client.clan.users.status")]
      ClanUsersStatus = 0x0004A,

      [Description("client.clan.events.getList")]
      ClanEventsGetList = 0x0004B,

      [Description("client.clan.tops")]
      ClanTops = 0x0004C,

      /// <summary>
      /// Last client value, so a new entry takes 0x4E. Renumbering existing members changes what
      /// any integer cast to this enum maps to.
      /// </summary>
      [Description("client.rewardSequence.configuration")]
      RewardSequence = 0x0004D
    }


    /// <summary>
    /// Server-side list, numbered 0x01 through 0x62 with no gaps after Undefined. Keys carry no
    /// "client." prefix. The numeric order only loosely follows their first segment:
    /// user.setSettings sits at 0x1D, far from the other user keys.
    /// </summary>
    public enum EServerCommand
    {
      Undefined = 0x00000,

      [Description("session.start")]
      StartSession = 0x00001,

      /// <summary>
      /// As in the client list, user.profile and users.profile differ by one letter and map to
      /// GetUserProfile and GetUserProfileById.
      /// </summary>
      [Description("user.create")]
      UserCreate = 0x00002,
      [Description("user.login.byToken")]
      UserLoginByToken = 0x00003,
      [Description("user.login.bySocial")]
      UserLoginBySocial = 0x00004,
      [Description("user.setAvatar")]
      UserSetAvatar = 0x00005,
      [Description("user.profile")]
      GetUserProfile = 0x00006,
      [Description("users.profile")]
      GetUserProfileById = 0x00007,
      [Description("user.events")]
      GetUserEvents = 0x00008,
      [Description("users.online")]
      GetOnlineUsers = 0x00009,

      [Description("user.abilities.save")]
      SaveAbilities = 0x0000A,
      [Description("user.abilities.buy")]
      BuyAbility = 0x0000B,
      [Description("user.heroes.info")]
      GetUserHeroesInfo = 0x0000C,
      [Description("user.heroes.setCurrent")]
      SetHero = 0x0000D,
      [Description("user.heroes.level")]
      LevelUpHero = 0x0000E,
      [Description("user.updateName")]
      UserUpdateName = 0x0000F,
      [Description("user.setDevicePush")]
      UserSetDevicePush = 0x00010,

      [Description("game.state")]
      GetGameState = 0x00011,
      [Description("game.heroes")]
      GetAllHeroes = 0x00012,
      [Description("game.arenas")]
      GetAllArenas = 0x00013,
      [Description("game.capsules")]
      GetAllCapsules = 0x00014,
      [Description("game.leagues")]
      GetAllLeagues = 0x00015,

      /// <summary>
      /// Reading uses settings.get, while writing uses user.setSettings at 0x1D under a different
      /// prefix.
      /// </summary>
      [Description("settings.get")]
      GetSettings = 0x00016,

      [Description("bank.buy.promo")]
      BankBuyPromo = 0x00017,
      [Description("user.promos")]
      GetUserPromos = 0x00018,
      [Description("bank.cards")]
      GetBankCards = 0x00019,
      [Description("bank.buy.capsule")]
      BankBuyCapsule = 0x0001A,
      [Description("bank.buy.money")]
      BankBuyMoney = 0x0001B,
      [Description("bank.need.money")]
      BankNeedMoney = 0x0001C,

      [Description("user.setSettings")]
      SetSettings = 0x0001D,

      [Description("user.capsule.activate")]
      CapsuleActivate = 0x0001E,
      [Description("user.capsule.open.ready")]
      CapsuleOpenReady = 0x0001F,
      [Description("user.capsule.open.speedUp")]
      CapsuleOpenSpeedUp = 0x00020,
      [Description("user.capsule.open.instant")]
      CapsuleOpenInstant = 0x00021,
      [Description("user.capsule.open.broken")]
      CapsuleOpenBroken = 0x00022,

      [Description("user.league.info")]
      UserLeagueInfo = 0x00023,
      [Description("user.league.lobby")]
      UserLeagueLobby = 0x00024,
      [Description("user.league.users")]
      UserLeagueUsers = 0x00025,

      /// <summary>
      /// These are four bonus.receive keys; a fifth, bonus.receive.league, sits at 0x60 rather than
      /// with this group.
      /// </summary>
      [Description("bonus.receive.capsule")]
      BonusReceiveCapsule = 0x00026,
      [Description("bonus.receive.money")]
      BonusReceiveMoney = 0x00027,
      [Description("bonus.receive.cards")]
      BonusReceiveCards = 0x00028,
      [Description("bonus.receive.reward")]
      BonusReceiveReward = 0x00029,

      [Description("bonus.hero.addMoney4Tutorial")]
      BonusAddMoney4Tutorial = 0x0002A,

      [Description("game.start.pvp.request")]
      StartPvpBattle = 0x0002B,
      [Description("game.start.pvp.cancel")]
      CancelPvpBattle = 0x0002C,
      [Description("game.start.random")]
      StartRandomBattle = 0x0002D,
      [Description("game.resume")]
      ResumeBattle = 0x0002E,

      [Description("game.close")]
      GameClose = 0x0002F,

      /// <summary>
      /// Four keys under game.start.user: request, checkRequest, confirm and cancel. Only request
      /// has a client-prefixed twin.
      /// </summary>
      [Description("game.start.user.request")]
      GameStartUserRequest = 0x00030,
      [Description("game.start.user.checkRequest")]
      GameStartUserCheckRequest = 0x00031,
      [Description("game.start.user.confirm")]
      GameStartUserConfim = 0x00032,
      [Description("game.start.user.cancel")]
      GameStartUserCancel = 0x00033,


      [Description("game.action.allin")]
      GameActionAllIn = 0x00034,
      [Description("game.action.call")]
      GameActionCall = 0x00035,
      [Description("game.action.check")]
      GameActionCheck = 0x00036,
      [Description("game.action.fold")]
      GameActionFold = 0x00037,
      [Description("game.action.raise")]
      GameActionRaise = 0x00038,
      [Description("game.action.turnFinish")]
      GameActionTurnFinish = 0x00039,
      [Description("game.action.ability")]
      GameApplyAbility = 0x0003A,
      [Description("game.action.abilityConfirm")]
      GameConfirmAbility = 0x0003B,
      [Description("game.action.giveup")]
      GameGiveup = 0x0003C,

      [Description("tops.info")]
      GetRatings = 0x0003D,

      [Description("user.quests.all")]
      QuestsAll = 0x0003E,
      [Description("user.quests.complete")]
      QuestsComplete = 0x0003F,
      [Description("user.quests.replace")]
      QuestsReplace = 0x00040,

      [Description("notify.user2user")]
      GameProxyCommand = 0x00041,

      [Description("user.setTutorialStep")]
      SetTutorialStep = 0x00042,
      [Description("user.option.set")]
      UserOptionSet = 0x00043,
      [Description("user.option.getAll")]
      UserOptionGetAll = 0x00044,

      [Description("systemCommands.exceptions.add")]
      SendSystemLogs = 0x00045,

      [Description("news.get")]
      GetNews = 0x00046,

      [Description("user.setRateUs")]
      UserSetRateUs = 0x00047,

      [Description("user.joinSocialGroup")]
      UserJoinSocialGroup = 0x00048,

      [Description("clan.create")]
      ClanCreate = 0x00049,

      [Description("clan.edit")]
      ClanEdit = 0x0004A,

      [Description("clan.profile")]
      ClanProfile = 0x0004B,

      [Description("clan.search")]
      ClanSearch = 0x0004C,

      [Description("clan.join.accept")]
      ClanJoinAccept = 0x0004D,

      [Description("clan.join.open")]
      ClanJoinOpen = 0x0004E,

      [Description("clan.join.reject")]
      ClanJoinReject = 0x0004F,

      [Description("clan.join.request")]
      ClanJoinRequest = 0x00050,

      [Description("clan.leave")]
      ClanLeave = 0x00051,

      [Description("clan.users.status")]
      ClanUsersStatus = 0x00052,

      [Description("clan.user.promote")]
      ClanUserPromote = 0x00053,

      [Description("clan.user.kick")]
      ClanUserKick = 0x00054,

      [Description("clan.user.demote")]
      ClanUserDemote = 0x00055,

      [Description("clan.events.getList")]
      ClanEventsGetList = 0x00056,

      [Description("clan.events.userMessageAdd")]
      ClanEventsUserMessageAdd = 0x00057,

      [Description("clan.battle.cancel")]
      ClanBattleCancel = 0x00058,

      [Description("clan.battle.join")]
      ClanBattleJoin = 0x00059,

      [Description("clan.battle.request")]
      ClanBattleRequest = 0x0005A,

      [Description("clan.tops")]
      ClanTops = 0x0005B,

      [Description("clan.startChest")]
      ClanStartChest = 0x0005C,

      [Description("clan.finishChest")]
      ClanFinishChest = 0x0005D,

      /// <summary>
      /// Of the two rewardSequence keys, only configuration has a client-prefixed twin.
      /// </summary>
      [Description("rewardSequence.configuration")]
      RewardSequence = 0x0005E,

      [Description("rewardSequence.receive")]
      RewardSequenceReceive = 0x0005F,

      [Description("bonus.receive.league")]
      BonusReceiveLeague = 0x00060,

      [Description("user.league.getFinishResult")]
      LeagueGetFinishResult = 0x00061,

      /// <summary>
      /// Last server value; the next free number is 0x63.
      /// </summary>
      [Description("game.finishStartBattle")]
      GameFinishStartBatle = 0x00062
    }
  }
}
