/*
 * Parses one clan event message whose "listType" decides the payload. For a delete list only the
 * removed ids are kept and events is null; for every other type the events are built and
 * removedIds is null. Event building goes through a shared static buffer that is cleared at the
 * start of each call and copied out at the end. It skips unknown types and tags the local user's
 * own messages and battle requests.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Clans.Events;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Clans
{
	public class ClanEventsResponseDto : ResponseDto
	{
		public enum EListType
		{
			all,
			delete,
			add,
			update
		}
		
		public readonly EListType listType;
		public readonly ClanEvent[] events;
		public readonly long[] removedIds;

		public ClanEventsResponseDto(Variant json, IParseContext pc) : base(EClientCommand.ClanEventsGetList)
		{
			// all, add and update share one path, so the caller must use listType to decide how to
			// merge events.
			listType = json["listType"].AsEnum<EListType>();
			var jsonArr = json["list"] as ProxyArray;
			
			if (listType == EListType.delete)
			{
				removedIds = ParseRemovedIds(jsonArr);
				events = null;
			}
			else
			{
				removedIds = null;
				events = ParseEvents(jsonArr, pc.userID);
			}
		}

		private static long[] ParseRemovedIds(ProxyArray json)
		{
			long[] ret = new long[json.Count];
			for (int i = 0; i < ret.Length; i++)
			{
				// Each removed item is an object, and only its "id" is read, as a long.
				ret[i] = json[i]["id"].Make<long>();
			}

			return ret;
		}

		/// <summary>
		/// Static and reused by every call, so it holds no state between calls; ToArray returns a
		/// separate copy.
		/// </summary>
		private static readonly List<ClanEvent> s_tempParseArr = new List<ClanEvent>();
		private static ClanEvent[] ParseEvents(ProxyArray json, int userId)
		{
			s_tempParseArr.Clear();
			try
			{
				if (json != null)
				{
					// The clock is read once, so every event in this batch is aged against the
					// same instant.
					long timeNow = TimeUtils.GetTimeStampAsLong();
					for (int i = 0; i < json.Count; i++)
					{
						var item = json[i] as ProxyObject;
						var eventType = EnumUtils.GetValueByLowerCaseString((string) item["type"], ClanEventType.Undefined);
						if (eventType == ClanEventType.Undefined)
						{
							NorleTia.Log.Warning("Unknown clan event type: " + eventType);
							// Unknown event types are dropped without failing the batch.
							continue;
						}

						var pJson = item["params"] as ProxyObject;
						// Only battle_complete events carry per-player results and a battle_time.
						bool parseBattleResult = eventType == ClanEventType.battle_complete;
						var resultEvent = new ClanEvent();
						resultEvent.id = item["id"];
						resultEvent.message = item["message"];

						resultEvent.user = TryParsePlayer(pJson, "user", parseBattleResult);
						resultEvent.author = TryParsePlayer(pJson, "author", parseBattleResult);

						resultEvent.type = eventType;
						resultEvent.time_add = item["time_add"];
						// For example, if timeNow is 1000 and the server sends 940, time_add
						// becomes 60.
						resultEvent.time_add = timeNow - resultEvent.time_add; // parse seconds from now.
						if (parseBattleResult)
						{
							resultEvent.battle_time = pJson["battle_time"];
						}

						// A missing "user" makes user null, and such an event is then never
						// treated as the local user's own.
						if (resultEvent.user != null && resultEvent.user.id == userId)
						{
							if (eventType == ClanEventType.user_message)
								resultEvent.type = ClanEventType.user_own_message;
							else if (eventType == ClanEventType.battle_request)
								resultEvent.type = ClanEventType.battle_request_own;
						}

						s_tempParseArr.Add(resultEvent);
					}
				}
			}
			catch (Exception e)
			{
				NorleTia.Log.Error(e.Message);
				// Any exception discards the events already collected, so the method returns an
				// empty array rather than a partial one.
				s_tempParseArr.Clear();
			}

			return s_tempParseArr.ToArray();
		}

		/// <summary>
		/// Reads a participant under the given key of the params object, or returns null when the
		/// key is absent. "hero" is optional, and the winner and total_wins results are filled only
		/// when requested.
		/// </summary>
		private static ClanEvent.Player TryParsePlayer(ProxyObject json, string key, bool parseBattleResult)
		{
			if (json.TryGetValue(key, out var userVar))
			{
				var userJson = userVar as ProxyObject;
				var user = new ClanEvent.Player();
				user.id = userJson["id"];
				user.name = userJson["name"];
				user.leagueId = userJson.GetValueSave<int>("idLeague");
				if (userJson.TryGetValue("hero", out var heroVar))
				{
					var heroData = new ClanEvent.Player.Hero();
					user.hero = heroData;
					heroData.id = heroVar["id"];
					heroData.level = heroVar["level"];
				}

				if (parseBattleResult)
				{
					var result = new ClanEvent.Player.BattleResult();
					result.winner = userJson.GetValueSave<bool>("winner");
					result.total_wins = userJson.GetValueSave<int>("total_wins");
					user.battleResult = result;
				}

				return user;
			}

			return null;
		}
	}
}
