/*
 * Splits the per-player timer table into the local player's state and an opponent's state, keyed
 * by user id. Each running timer is shifted back by the time spent since the message arrived.
 */
using System;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Battle.Timing;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response
{
	public class TimersResponseDto : ResponseDto
	{
		public readonly TimingState timingState;

		public TimersResponseDto(Variant json, IParseContext pc, float parseDeltaTime) : base(EClientCommand.GameTimers)
		{
			var listJson = json["list"] as ProxyObject;
			TimingPlayerState player = null;
			TimingPlayerState enemy = null;
			foreach (var item in listJson)
			{
				// Keys are compared as strings; any key that is not the local user's id becomes
				// the enemy, and the last one wins if there are several.
				if (item.Key == pc.userID.ToString())
				{
					player = ParsePlayerState(item.Value as ProxyObject, parseDeltaTime);
				}
				else
				{
					enemy = ParsePlayerState(item.Value as ProxyObject, parseDeltaTime);
				}
			}

			// Either side stays null when its key is missing from the list.
			timingState = new TimingState(player, enemy);
		}

		private static TimingPlayerState ParsePlayerState(ProxyObject json, float parseDeltaTime)
		{
			var state = TimingPlayerState.EState.disabled;
			float timeMax = 0;
			float time = 0;

			const string STATE = "state";
			string stateStr = json.GetValueSave<string>(STATE);
			if (stateStr != null)
			{
				StringUtils.TryParseEnum(stateStr, out state);
			}
			else
			{
				// A missing "state" is treated as malformed input and aborts the whole response.
				throw new Exception("[TimersResponseDto] null state in: "+JSON.Dump(json));
			}

			// Disabled timers keep zero for both values.
			if (state != TimingPlayerState.EState.disabled)
			{
				timeMax = json.GetValueSave<float>("timeMax");
				// For example, a time of 10 with parseDeltaTime 0.25 yields 9.75, so the countdown
				// accounts for the delay before parsing.
				time = json.GetValueSave<float>("time") - parseDeltaTime;
			}

			return new TimingPlayerState(state, time, timeMax);
		}
	}
	
}
