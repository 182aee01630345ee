/*
 * Builds a full snapshot of a battle from one server message. It covers the battle's identity and
 * mode, its timestamps, pot, blinds, round and state, the shared cards and every seated player.
 * Cards are parsed against the local user's id from the parse context. Nothing is caught here, so
 * a missing or malformed field makes the constructor throw to its caller.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using static CasualPoker.Model.CommandType;
using TinyJSON;
using DateTimeFormatInfo = System.Globalization.DateTimeFormatInfo;

namespace CasualPoker.Dto.Response.BattleCommon
{
	public class GetGameStateResponseDto : ResponseDto
	{
		public string battleId { get; private set; }
		public EBattleMode battleMode { get; private set; }
		public string arenaId { get; private set; }
		public DateTime startTime { get; private set; }
		public DateTime lastActionTime { get; private set; }
		public int bank { get; private set; }
		public int dealerId { get; private set; }
		public int blindSmall { get; private set; }
		public int blindBig { get; private set; }
		public int round { get; private set; }
		public EBattleState state { get; private set; }
		public List<AdvancedCard> deckCards { get; private set; }
		public List<PlayerBattleData> players { get; private set; }

		public GetGameStateResponseDto(EClientCommand commandType, Variant jsonData, IParseContext pc) : base(commandType)
		{
			battleId = jsonData["id"];
			battleMode = EnumUtils.GetValueFromDescription<EBattleMode>(jsonData["type"]);
			arenaId = jsonData["arenaId"];
			// The "zzz" pattern requires an hours-and-minutes offset. With default styles
			// ParseExact converts the value to local time. The parameterless DateTimeFormatInfo is
			// culture-independent, so the device locale cannot change how the value is parsed.
			startTime = DateTime.ParseExact(jsonData["timeStart"].ToString(), "yyyy-MM-ddTHH:mm:sszzz", new DateTimeFormatInfo());
			lastActionTime = DateTime.ParseExact(jsonData["timeActionLast"].ToString(), "yyyy-MM-ddTHH:mm:sszzz", new DateTimeFormatInfo());
			// int.Parse throws on non-numeric text, so these five numbers must always be present
			// as plain integers.
			bank = int.Parse(jsonData["bank"]);
			dealerId = int.Parse(jsonData["dealerId"]);
			blindSmall = int.Parse(jsonData["blindSmall"]);
			blindBig = int.Parse(jsonData["blindBig"]);
			round = int.Parse(jsonData["round"]);

			var state = (string) jsonData["state"];
			// Unlike the mode, an unrecognised state does not throw; it falls back to Undefined
			// after a lower-case match.
			this.state = EnumUtils.GetValueByLowerCaseString(state, EBattleState.Undefined);

			deckCards = AdvancedCardParseUtil.ParseListOfCards(jsonData["cards"], pc.userID);

			// Must run last, because players replaces any earlier list with a fresh one.
			InstantiatePlayers(jsonData["players"], pc);
		}

		/// <summary>
		/// Adds one PlayerBattleData per entry of "players", in array order. The array must be
		/// present, or the Count access fails.
		/// </summary>
		private void InstantiatePlayers(Variant playersData, IParseContext pc)
		{
			players = new List<PlayerBattleData>();
			ProxyArray playersJson = playersData as ProxyArray;
			for (int i = 0; i < playersJson.Count; i++)
			{
				ProxyObject playerJson = playersJson[i] as ProxyObject;
				int playerID = int.Parse(playerJson["id"].ToString());
				string name = playerJson["name"].ToString();
				int cash;
				int mana;
				// When "beforeHeroAbility" is present, its cash and mana win over the top-level
				// values, and the top-level ones are then not read.
				if (playerJson.TryGetValue("beforeHeroAbility", out var beforeHeroAbility))
				{
					var beforeHeroAbilityJson = beforeHeroAbility as ProxyObject;
					cash = int.Parse(beforeHeroAbilityJson["cash"].ToString());
					mana = int.Parse(beforeHeroAbilityJson["mana"].ToString());
				}
				else
				{
					cash = int.Parse(playerJson["cash"].ToString());
					mana = int.Parse(playerJson["mana"].ToString());
				}
				int bets = int.Parse(playerJson["bets"].ToString());
				// The hero is required as a nested object; only its id is kept.
				int heroId = int.Parse(playerJson["hero"]["id"].ToString());
				List<AdvancedCard> playerCards = AdvancedCardParseUtil.ParseListOfCards(playerJson.GetSave("cards"), pc.userID);
				int leagueId = playerJson.GetValueSave<int>("idLeague");
				var player = new PlayerBattleData(playerID, name, cash, mana, bets, heroId, playerCards, playerJson["stateNet"].ToString(), playerJson["stateGame"].ToString());
				// The constructor takes no league, so it is set on the instance before the player
				// is stored.
				player.leagueId = leagueId;
				players.Add(player);
			}
		}
	}
}
