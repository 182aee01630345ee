/*
 * Fetches ratings lists by type from the server and caches non-empty results per type until
 * ResetCache. Every result, cached or fresh, is delivered through OnDataReady, so callers
 * subscribe before requesting. A cached type is answered synchronously inside the request call.
 * Friends ratings also send the friends' ids. Preload chains requests for the global and country
 * lists by subscribing its own handler to OnDataReady, and signals the end with OnPreloadComplete.
 */
using System;
using CasualPoker.Dto.Request.Ratings;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Ratings;
using CasualPoker.Dispatcher;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Ratings;
using System.Collections.Generic;
using CasualPoker.Dto.Request;

namespace CasualPoker.Logic.Controllers
{
    public class RatingsController
    {
        readonly ICommandDispatcher _dispatcher;

        /// <summary>
        /// Types that Preload walks through, in this order.
        /// </summary>
        static readonly List<RatingsType> PRELOAD_LIST = new List<RatingsType>
        {
            RatingsType.Global,
            RatingsType.Country
        };

        Dictionary<RatingsType, LeaguePlayerData[]> _cache;

        /// <summary>
        /// Types whose preload answer came back empty. Empty results never enter the cache, so
        /// without this set Preload would request them again and again. The set is cleared when a
        /// Preload run ends.
        /// </summary>
        readonly HashSet<RatingsType> _preloadEmpty = new HashSet<RatingsType>();
        
        public RatingsController(ICommandDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            _dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.Ratings, RatingsHandler);
            ResetCache();
        }

        public event Action<LeaguePlayerData[], RatingsType> OnDataReady;
        public event Action OnPreloadComplete;

        /// <summary>
        /// Drops every cached list; _preloadEmpty is left as it is.
        /// </summary>
        public void ResetCache()
        {
            _cache = new Dictionary<RatingsType, LeaguePlayerData[]>();
        }

        public bool HasCache(RatingsType type)
        {
            return _cache.ContainsKey(type);
        }

        public void RequestFriendsRatings(string[] friendsIds)
        {
            RequestFriendsRatings(friendsIds, false);
        }

        public void RequestFriendsRatingsIgnoreCache(string[] friendsIds)
        {
            RequestFriendsRatings(friendsIds, true);
        }

        public void RequestRatings(RatingsType type)
        {
            // If the type is cached, this call has already raised OnDataReady with the cached list
            // and no request is sent. The server gets the lower-case enum name, for example Global
            // becomes global.
            bool isRatingsLocal = CheckIfRatingsAlreadyLoaded(type);
            if(!isRatingsLocal)
                _dispatcher.SendCommand(new GetRatingsRequestDto(type.ToString().ToLower()));
        }

        /// <summary>
        /// Loads one missing type per call and returns; the handler added for it calls Preload
        /// again when data arrives, so types load in sequence. OnPreloadComplete fires only once
        /// every listed type is cached or came back empty.
        /// </summary>
        public void Preload()
        {
            // Removing the handler first keeps it subscribed at most once while the chain
            // re-enters Preload.
            OnDataReady -= OnPreloadHandler;
            foreach (var type in PRELOAD_LIST)
            {
                if (!_cache.ContainsKey(type) && !_preloadEmpty.Contains(type))
                {
                    switch (type)
                    {
                        case RatingsType.Global:
                        case RatingsType.Country:
                            OnDataReady += OnPreloadHandler;
                            RequestRatings(type);
                            return;
                    }
                }
            }

            // Example: the cache is empty, Global returns five players and Country returns none.
            // Global is cached and the handler re-enters Preload, which requests Country. The
            // empty Country answer is recorded in _preloadEmpty, so the next pass finds nothing to
            // load and reaches this point.
            _preloadEmpty.Clear();
            OnPreloadComplete?.Fire();
        }


        void RequestFriendsRatings(string[] friendsIds, bool ignoreCache)
        {
            // A null id list sends nothing and raises no event.
            if (friendsIds == null)
                return;
                
            if (!ignoreCache)
            {
                bool isRatingsLocal = CheckIfRatingsAlreadyLoaded(RatingsType.Friends);
                if (isRatingsLocal)
                    return;
            }

            _dispatcher.SendCommand(new GetRatingsRequestDto(RatingsType.Friends.ToString().ToLower(), friendsIds));
        }

        bool CheckIfRatingsAlreadyLoaded(RatingsType type)
        {
            if (_cache.ContainsKey(type)) 
            {
                OnDataReady?.Fire(_cache[type], type);
                return true;
            }
            return false;
        }

        void RatingsHandler(ResponseDto response)
        {
            GetRatingsResponseDto r = response as GetRatingsResponseDto;

            // Empty lists are not cached, so the next request for that type goes to the server
            // again; listeners still receive the empty array.
            if (r.players.Length > 0)
            {
                _cache[r.ratingsType] = r.players;
            }
            OnDataReady?.Fire(r.players, r.ratingsType);
        }

        void OnPreloadHandler(LeaguePlayerData[] ratingsPlayerDatas, RatingsType ratingsType)
        {
            // Runs on every OnDataReady while subscribed, whatever type it carries. A null or
            // empty list marks that type, so the re-entered Preload moves past it instead of
            // requesting it again.
            if (ratingsPlayerDatas == null || ratingsPlayerDatas.Length == 0)
                _preloadEmpty.Add(ratingsType);
            Preload();
        }
    }
}
