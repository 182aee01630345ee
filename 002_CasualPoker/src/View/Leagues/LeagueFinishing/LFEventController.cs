/*
 * Turns league finish events into result windows and reward claims. HandleNewEvents walks the base
 * listener's event list. For each event id not yet tracked, it closes the league info and rating
 * windows, shows a new LFWindowInfo and keeps that info in _activeRequests. When the window raises
 * CollectRewardEvent, the entry is dropped and the league change window is shown. A capsule
 * prediction runs if the bonuses contain a capsule, and the reward command is sent to the server.
 * Dispose detaches the handler from every tracked info and empties the map.
 */
using System;
using System.Collections.Generic;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Model.Capsules;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	/// <summary>
	/// Контроллер обработки событий
	/// </summary>
	public class LFEventController : BaseEventListener<LeagueFinishEvent>, IDisposable
	{
		private readonly ProfileParams _profileParams;
		private readonly ILeaguesController _leagues;
		private readonly CapsuleBonusViewController _capsuleBonusView;
		
		/// <summary>
		/// Keyed by eventId. An id stays here from the moment its window is shown until its reward
		/// is collected, and that is what stops one event from opening a second window.
		/// </summary>
		private Dictionary<int, LFWindowInfo> _activeRequests;
		
		public LFEventController(ProfileParams pp, ILeaguesController lc, CapsuleBonusViewController cbvc) : base(pp.dispatcher)
		{
			_profileParams = pp;
			_leagues = lc;
			_capsuleBonusView = cbvc;
			
			_activeRequests = new Dictionary<int, LFWindowInfo>();
		}
		
		public override EEventType eventType
		{
			get
			{
				return EEventType.LeagueFinish;
			}
		}

		public void Dispose()
		{
			foreach (var kvp in _activeRequests)
			{
				kvp.Value.CollectRewardEvent -= OnCollectRewardEvent;
			}
			_activeRequests.Clear();
		}
		
		protected override void HandleNewEvents()
		{
			for (int i = 0; i < _allEvents.Count; i++)
			{
				TryAddEvent(_allEvents[i]);
			}
		}
		
		private void TryAddEvent(LeagueFinishEvent e)
		{
			if (_activeRequests.ContainsKey(e.eventId))
			{
				//у нас уже есть ивент нет необходимости его запускать еще раз
				return;
			}
			
			// закрываем старые окна
			PokerWinUtils.CloseWindow(EWindowType.LeagueInfos);
			PokerWinUtils.CloseWindow(EWindowType.LeagueRating);
			
			var info = new LFWindowInfo(_profileParams, e, _leagues);
			// Subscribed before ShowWindow, so the collect handler is already attached when the
			// window can raise it.
			info.CollectRewardEvent += OnCollectRewardEvent;
			_activeRequests.Add(e.eventId, info);
			
			Singleton<WinManager>.instance.ShowWindow(info);
		}

		private void OnCollectRewardEvent(LFWindowInfo info)
		{
			// закрытие окна завершения лиги
			var removedOk = _activeRequests.Remove(info.leagueEvent.eventId);
			
			// открытие нового окна для анимации перехода между лигами
			var newInfo = new LeagueChangeWindowInfo(info.GetLeague(), info.GetNewLeague(), info.leagueProgress, info.iconStartPos);
			Singleton<WinManager>.instance.ShowWindow(newInfo);
			
			// запуск предиктора
			var c = info.leagueEvent;
			// A result of zero means no capsule bonus was found, so the prediction is skipped.
			int newCapsuleId = TryFindCapsuleTypeId(c.bonuses);
			
			if (newCapsuleId > 0)
			{
				var newCapsule = _profileParams.gameData.GetCapsuleById(newCapsuleId);
				_capsuleBonusView.RunPrediction(newCapsule);
			}

			// получение награды
			var requestDto = new Dto.Request.Events.EventRequestDto(EServerCommand.BonusReceiveLeague, c.eventId);
			// Sent with the same eventId the result window was opened for.
			_dispatcher.SendCommand(requestDto);
		}
		
		/// <summary>
		/// Returns the capsuleTypeId of the first resource marked as a capsule. A null or empty
		/// array, or one with no capsule entry, gives 0. For bonuses soft, capsule 7, capsule 9,
		/// the result is 7.
		/// </summary>
		private static int TryFindCapsuleTypeId(Resource[] res)
		{
			if (res != null && res.Length > 0)
			{
				for (int i = 0; i < res.Length; i++)
				{
					var r = res[i];
					if (r.res == EResource.capsule)
					{
						var capsule = r as CapsuleResource;
						return capsule.capsuleTypeId;
					}
				}
			}
			return 0; // bad capsule id
		}
	}
}
