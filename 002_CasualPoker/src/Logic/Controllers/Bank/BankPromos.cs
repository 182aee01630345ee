/*
 * Fetches the user's promotions from the server and schedules a refetch shortly after the soonest
 * one ends. The constructor registers the handler for UserPromos responses. Each response replaces
 * allPromos, sets isInited, re-arms a single delayed timer call, then raises PromosUpdated. When
 * the timer fires it sends the request again, so the cycle repeats as long as promotions keep
 * arriving; Dispose cancels the pending call.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response;
using CasualPoker.Model;
using CasualPoker.Model.Bank;

namespace CasualPoker.Logic.Controllers.Bank
{
    public class BankPromos : IBankPromos
    {
        /// <summary>
        /// Extra second added to the delay so the refetch is sent one second after the soonest
        /// promotion's remaining time runs out.
        /// </summary>
        private const float ADDITIONAL_REQUEST_LAG = 1F;
        private readonly ICommandDispatcher _dispatcher;

        public BankPromos(ICommandDispatcher cd)
        {
            _dispatcher = cd;
            _dispatcher.commandRegistrator.RegisterCommandHandler(
                CommandType.EClientCommand.UserPromos,
                BankPromosHandler
                );
        }

        public bool isInited { get; private set; }

        public BankPromo[] allPromos { get; private set; }

        public event Action PromosUpdated;

        public void Dispose()
        {
            Timer.instance.Remove(OnPromoFinishedTimer);
        }

        public void RequestPromos()
        {
            BaseRequestDto request = new BaseRequestDto(CommandType.EServerCommand.GetUserPromos);
            _dispatcher.SendCommand(request);
        }

        private void BankPromosHandler(ResponseDto dto)
        {
            isInited = true;
            BankPromosResponseDto response = dto as BankPromosResponseDto;
            allPromos = response.promos;
            TryToAddFinishedTimer();
            PromosUpdated.Fire();
        }

        private void OnPromoFinishedTimer()
        {
            RequestPromos();
        }

        private void TryToAddFinishedTimer()
        {
            // Removing first keeps at most one pending refetch; with no promotions the method
            // exits and none is scheduled. Example: 10.4 s remaining gives a call after 11.4 s.
            Timer.instance.Remove(OnPromoFinishedTimer);
            BankPromo firstFinishingPromo = GetFirstFinishingPromo();
            if (firstFinishingPromo == null)
            {
                return;
            }

            float timeToFinish = firstFinishingPromo.timeRemain.GetTimeToFinish();
            float delay = timeToFinish + ADDITIONAL_REQUEST_LAG;
            Timer.instance.AddDelayCall(OnPromoFinishedTimer, delay);
        }

        private BankPromo GetFirstFinishingPromo()
        {
            if (allPromos == null || allPromos.Length == 0)
            {
                return null;
            }

            BankPromo first = allPromos[0];
            int count = allPromos.Length;
            for (int i = 1; i < count; i++)
            {
                BankPromo temp = allPromos[i];
                // Strict comparison keeps the earliest-listed promotion on ties: remaining times
                // 30, 10, 10 select the second entry.
                if (temp.timeRemain.GetTimeToFinishAsInt() < first.timeRemain.GetTimeToFinishAsInt())
                {
                    first = temp;
                }
            }

            return first;
        }
    }
}
