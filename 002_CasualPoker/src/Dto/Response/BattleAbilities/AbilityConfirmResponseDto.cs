/*
 * Parses the GameAbilityToConfirm response, in which an ability waits for the player's choice. The
 * constructor resolves the ability through the parse context and reads confirmationType from
 * abilityParams; ConfirmationParamsFactory then picks a parser by that type. Each parser builds
 * ConfirmationCards either from an object of user, board, opponent and deck groups or from a bare
 * array taken as the user's cards. The rank-change parsers also turn the per-card cardIntervals
 * into limits and a maximum modifier.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CasualPoker.Dto.Response.BattleActions;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleAbilities
{
	public class AbilityConfirmResponseDto : BaseActionResponseDto
	{
		/// <summary>
		/// Positions within each card's cardIntervals entry: the MIN element is added to the card's
		/// value for its lower limit, and the MAX element for its upper limit.
		/// </summary>
		private const int MAX_LIMIT_INDEX = 1;
		private const int MIN_LIMIT_INDEX = 0;
		public readonly Model.Ability.AbilityData ability;
		public readonly EConfirmationType confirmationType;
		public readonly BaseInConfirmationParams confirmationParams;
		/// <summary>
		/// MakeCardsArrayFromJson needs this for the current user's id, so it and confirmationType
		/// must be set before ConfirmationParamsFactory runs.
		/// </summary>
		private readonly IParseContext _parseContext;
		
		public AbilityConfirmResponseDto(Variant data, IParseContext pc) : base(
			EClientCommand.GameAbilityToConfirm, data)
		{
			var abilityParams = data["abilityParams"] as ProxyObject;
			ability = BattleAbilitiesParseUtils.GetBattleAbilityAbility(pc, userId, data["ability"]);
			confirmationType = StringUtils.ParseEnum<EConfirmationType>((string) abilityParams["confirmationType"]);
			_parseContext = pc;
			confirmationParams = ConfirmationParamsFactory(abilityParams);
		}

		/// <summary>
		/// ViewCardMinMaxChoose needs no data and ViewRankChoose only its type; types without a
		/// case, such as HandCardsChoose, fall through to ParseSelectParams.
		/// </summary>
		private BaseInConfirmationParams ConfirmationParamsFactory(ProxyObject data)
		{
			switch (confirmationType)
			{
				// This type requires the cards key; MakeProxyCardArray throws when it is missing.
				case EConfirmationType.HandDoubleChoose:
					var cards = MakeCardsArrayFromJson(
						MakeProxyCardArray(data));
					return new TwoHandsDropOneInParams(cards);
				case EConfirmationType.ViewCardMinMaxChoose:
					return new ShowMinMaxRivalCardInParams();
				case EConfirmationType.ChangeCardMyRankChoose:
				case EConfirmationType.ChangeCardCommonRankChoose:
					return ParseChangeCommonRankParams(data);
				case EConfirmationType.ChangeCardMyRankRandomChoose:
				case EConfirmationType.ChangeCardCommonRankRandomChoose:
					return ParseChangeRankRandomlyParams(data);
				case EConfirmationType.RemoveCardsSuitChoose:
					return ParseSuits(data);
				case EConfirmationType.ViewRankChoose:
					return new BaseInConfirmationParams(confirmationType);
				case EConfirmationType.ChangeCardAny2DeckChoose:
					return ParseDeckChoose(confirmationType, data);
			}

			return ParseSelectParams(confirmationType, data);
		}

		/// <summary>
		/// Combines the cards, countMax as sent, the highest upward interval offset among the cards
		/// and one limit per card.
		/// </summary>
		private BaseInConfirmationParams ParseChangeCommonRankParams(ProxyObject jsonObj)
		{
			var cards = ParseCards(jsonObj["cards"] as ProxyObject);
			var indexesObj = jsonObj["cardIntervals"] as ProxyObject;
			var maxRankMod = GetMaxRankMod(indexesObj, cards.allCards);
			return new ChangeCardCommonRankInParams(jsonObj["countMax"], maxRankMod, cards, TryGetLimitsArrayByKey(indexesObj, cards.allCards), EConfirmationType.ChangeCardCommonRankChoose);
		}

		private BaseInConfirmationParams ParseChangeRankRandomlyParams(ProxyObject jsonObj)
		{
			var cards = ParseCards(jsonObj["cards"] as ProxyObject);
			var indexesObj = jsonObj["cardIntervals"] as ProxyObject;
			var maxRankMod = GetMaxRankMod(indexesObj, cards.allCards);
			// Adds a single rank change taken from the delta object.
			var rankMod = GetRankModificationParam(jsonObj["delta"] as ProxyObject);
			return new ChangeRankRandomlyInParams(rankMod, jsonObj["countMax"], maxRankMod, cards,
				TryGetLimitsArrayByKey(indexesObj, cards.allCards));
		}

		private DeckChooseInParams ParseDeckChoose(EConfirmationType confType, ProxyObject jsonObj)
		{
			// Cards and counts come from ParseSelectParams, so its countMax clamp applies; the
			// deck array is parsed separately.
			var incomingParams = ParseSelectParams(confType, jsonObj);
			var deck =AdvancedCardParseUtil.ParseArrOfSimpleCards(jsonObj["deck"]);
			return new DeckChooseInParams(confType, deck, incomingParams.cards, incomingParams.countMax, incomingParams.countMin);
		}

		private BaseSelectCardsInParams ParseSelectParams(EConfirmationType confType, ProxyObject jsonObj)
		{
			
			// Values below 1 become 1.
			var countMax = jsonObj.GetValueSave<int>("countMax");
			if (countMax < 1)
			{
				countMax = 1;
			}

			// HandCardsChoose must pick exactly countMax cards, so countMax 3 gives min 3 and max
			// 3; other types keep min 1, so countMax 0 gives min 1 and max 1.
			int countMin = 1;
			switch (confType)
			{
				case EConfirmationType.HandCardsChoose:
					countMin = countMax;
					break;
			}

			var cards = ParseCards(jsonObj["cards"]);
			return new BaseSelectCardsInParams(confType, cards, countMax, countMin);
		}

		private BaseInConfirmationParams ParseSuits(ProxyObject json)
		{
			var suitsToSelect = new List<AdvancedCard>();
			var suits = json["suites"] as ProxyArray;
			for (int i = 0; i < suits.Count; i++)
			{
				// Each suit string becomes a placeholder card of rank None, matched by enum
				// description; the list fills ConfirmationCards' first slot, where ParseCards puts
				// board cards.
				suitsToSelect.Add(new AdvancedCard(new Card(((string) suits[i]).GetValueFromDescription<Card.ESuit>(), Card.EValue.None)));
			}
			
			return new RemoveSuitInParams(new ConfirmationCards(suitsToSelect, null, null, null));
		}

		private ChangeCardCommonRankInParams.ChangeRankLimit[] TryGetLimitsArrayByKey(ProxyObject jsonObj, IList<AdvancedCard> cards)
		{
			// Returns an empty array unless there are cards and an intervals object; otherwise it
			// builds one limit per card, in card order, each looked up by the card's strName.
			if ( cards.Count > 0 && jsonObj != null)
			{
				DebugUtils.Assert(cards.Count == jsonObj.Count);
				var indexes = new ChangeCardCommonRankInParams.ChangeRankLimit[jsonObj.Count];
				for (int i = 0; i < cards.Count; i++)
				{
					indexes[i] = CreateLimit(cards[i].card, GetLimitJson(cards[i], jsonObj));
				}

				return indexes;
			}

			return new ChangeCardCommonRankInParams.ChangeRankLimit[0];
		}

		private int GetMaxRankMod(ProxyObject jsonObj, IList<AdvancedCard> cards)
		{
			// Gives the largest upward offset across the cards, or int.MinValue with no cards:
			// offsets [-2, 1] and [-1, 3] give 3.
			int result = int.MinValue;
			for (int i = 0; i < cards.Count; i++)
			{
				var limitJson = GetLimitJson(cards[i], jsonObj);
				var mod = limitJson[MAX_LIMIT_INDEX].AsInt();
				if (mod > result)
				{
					result = mod;
				}
			}

			return result;
		}

		private int GetRankModificationParam(ProxyObject data)
		{
			// min is used unless it is 0: min 0 and max 2 give 2, while min -1 and max 1 give -1.
			return data["min"] == 0 ? data["max"] : data["min"];
		}

		private Variant GetLimitJson(AdvancedCard ac, ProxyObject jsonObj)
		{
			return jsonObj[ac.card.strName];
		}
		
		private ChangeCardCommonRankInParams.ChangeRankLimit CreateLimit(Card card, Variant limitJson)
		{
			// A card of value 10 with offsets [-2, 1] gets down 8 and up 11, each cast back to
			// EValue.
			var up = (Card.EValue) (card.value + limitJson[MAX_LIMIT_INDEX].AsInt());
			var down = (Card.EValue) (card.value + limitJson[MIN_LIMIT_INDEX].AsInt());

			var result = new ChangeCardCommonRankInParams.ChangeRankLimit(card, down, up);
			return result;
		}

		/// <summary>
		/// An object carries user, board, opponent and deck groups, each null when absent; any
		/// other shape is read as an array holding only the user's cards.
		/// </summary>
		ConfirmationCards ParseCards(Variant json)
		{
			if (json is ProxyObject proxyObject)
			{
				var userCards = TryGetCardsArrayByKey(proxyObject, "user");
				var boardCards = TryGetCardsArrayByKey(proxyObject, "board");
				var rivalCards = TryGetCardsArrayByKey(proxyObject, "opponent");
				var deckCards = TryGetDeckCards(proxyObject);
				return new ConfirmationCards(boardCards, userCards, rivalCards, deckCards);
			}
			else
			{
				var userCards = MakeCardsArrayFromJson(json as ProxyArray);
				return new ConfirmationCards(null, userCards, null, null);
			}
		}

		/// <summary>
		/// Null when deck is missing or ParseArrOfSimpleCards returns null; otherwise each simple
		/// card is wrapped in an AdvancedCard.
		/// </summary>
		private AdvancedCard[] TryGetDeckCards(ProxyObject jsonObj)
		{
			if (jsonObj.TryGetValue("deck", out var cards))
			{
				var cardsSimple = AdvancedCardParseUtil.ParseArrOfSimpleCards(cards);
				if (cardsSimple != null)
				{
					var cardsArr = new AdvancedCard[cardsSimple.Length];
					for (int i = 0; i < cardsArr.Length; i++)
					{
						cardsArr[i] = new AdvancedCard(cardsSimple[i]);
					}

					return cardsArr;
				}
			}

			return null;
		}

		/// <summary>
		/// Null unless the key holds an array, so absent groups stay null rather than empty.
		/// </summary>
		private AdvancedCard[] TryGetCardsArrayByKey(ProxyObject jsonObj, string key)
		{
			if (jsonObj.TryGetValue(key, out var cards))
			{
				if (cards is ProxyArray cardsProxyArray)
				{
					return MakeCardsArrayFromJson(cardsProxyArray);
				}
			}

			return null;
		}

		private AdvancedCard[] MakeCardsArrayFromJson(ProxyArray jsonData)
		{
			var cards = new AdvancedCard[jsonData.Count];
			for (int i = 0; i < jsonData.Count; i++)
			{
				// Each card is parsed relative to the current user's id.
				cards[i] = AdvancedCardParseUtil.ParseAdvancedCard(jsonData[i], _parseContext.userID);
			}

			return cards;
		}
		
		private static ProxyArray MakeProxyCardArray(ProxyObject data)
		{
			// A missing key throws; a value that isn't an array comes back as null.
			if (!data.TryGetValue("cards", out var jsonCards))
			{
				throw new InvalidDataContractException("cards not found");
			}

			return jsonCards as ProxyArray;
		}
	}
}
