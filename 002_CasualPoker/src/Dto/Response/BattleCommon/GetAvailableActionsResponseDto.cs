/*
 * Turns the server's list of legal moves for the current turn into PlayerAction objects. Each JSON
 * entry's "name" selects a concrete action type, and the amounts or bounds that type needs are
 * read from the same entry. Any failure while parsing, including an unrecognised name, is logged
 * and replaces the whole list with the shared empty array.
 */
using System;
using CasualPoker.Dto.Response.BattleActions;
using CasualPoker.Model.Battle.Actions;
using static CasualPoker.Model.CommandType;
using PlayerAction = CasualPoker.Model.Battle.Actions.PlayerAction;
using TinyJSON;
using UnityEngine;
using CasualPoker.Dto.Response.Utils;

namespace CasualPoker.Dto.Response.BattleCommon
{
	public class GetAvailableActionsResponseDto : BaseActionResponseDto
	{
		public readonly PlayerAction[] availableActions;

		public GetAvailableActionsResponseDto(Variant jsonData) : base(EClientCommand.GameAvailableActions, jsonData)
		{
			try
			{
				Variant actionsJson;
				// If the "actions" key is absent, nothing is assigned and availableActions stays
				// null rather than empty.
				if ((jsonData as ProxyObject).TryGetValue("actions", out actionsJson))
				{
					availableActions = InstantiateActions(actionsJson as ProxyArray);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				// A single bad entry discards every action, because the array is only assigned
				// once all entries have parsed.
				availableActions = PlayerAction.EMPTY_ARR;
			}
		}

		private PlayerAction[] InstantiateActions(ProxyArray actionsJson)
		{
			// The result has exactly one slot per JSON entry and keeps the server's order.
			PlayerAction[] result = new PlayerAction[actionsJson.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GetActionFromJson(actionsJson[i] as ProxyObject);
			}

			return result;
		}

		private PlayerAction GetActionFromJson(ProxyObject actionJson)
		{
			// "name" is matched against enum descriptions, not member names.
			PlayerAction.EActionType actionType = EnumUtils.GetValueFromDescription<PlayerAction.EActionType>(actionJson["name"]);
			switch (actionType)
			{
				case PlayerAction.EActionType.AllIn: return ValuePlayerAction.AllIn(CommonParseUtils.AsInt(actionJson["amount"]));
				case PlayerAction.EActionType.Call: return ValuePlayerAction.Call(CommonParseUtils.AsInt(actionJson["amount"]));
				case PlayerAction.EActionType.Check: return PlayerAction.Check();
				case PlayerAction.EActionType.Fold: return PlayerAction.Fold();
				// Raise is the only action carrying a range; "min" and "max" bound the amount the
				// player may choose.
				case PlayerAction.EActionType.Raise: return new RaiseAction(CommonParseUtils.AsInt(actionJson["min"]), CommonParseUtils.AsInt(actionJson["max"]));
				case PlayerAction.EActionType.FinishTurn: return new FinishTurnAction(CommonParseUtils.AsEnum<FinishTurnAction.EFinishType>(actionJson["nextTurn"]));
				// Thrown for enum values with no case here; the constructor's catch turns it into
				// an empty action list.
				default: throw new ArgumentOutOfRangeException(nameof(actionType), actionType, "[GetAvailableActionsResponseDto] unknown action type");
			}
		}
	}
}
