/*
 * Fetches and caches clan rankings, keeping one ClanInfo array per ClanTopsType. RequestTops sends
 * the request through the base holder. The reply stores its array under its type, overwriting any
 * older one, and raises GetTopsEvent with that type so listeners can read it through TryGetTops. A
 * restart empties the cache.
 */
using System.Collections.Generic;
using NorleTia;
using CasualPoker.Dto.Request.Clans;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Clans;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.View;

namespace CasualPoker.Logic.Controllers.Clans {
    public class ClanTops : BaseDispatcherHolder, IClanTops, IRestartListener {
        private static readonly CommandType.EClientCommand[] COMMANDS = {
            CommandType.EClientCommand.ClanTops,
        };

        private Dictionary<ClanTopsType, ClanInfo[]> _data;

        public ClanTops() {
            _data = new Dictionary<ClanTopsType, ClanInfo[]>();
        }

        public event System.Action<ClanTopsType> GetTopsEvent;

        public void RequestTops(ClanTopsType ctt) {
            SendCommand(ClanRequestUtils.Tops(ctt));
        }

        public ClanInfo[] TryGetTops(ClanTopsType ctt) {
            ClanInfo[] clanInfos;
            _data.TryGetValue(ctt, out clanInfos);
            return clanInfos;
        }

        public void ClearCache() {
            _data.Clear();
        }

        public void Restart() {
            ClearCache();
        }

        #region BaseDispatcherHolder implementation
        /// <summary>
        /// Tops can be requested and received without authorization.
        /// </summary>
        public override bool requireAuthorization { get { return false; } }

        protected override CommandType.EClientCommand[] commands { get { return COMMANDS; } }

        protected override void HandleResponse(ResponseDto dto) {
            ClanTopsResponseDto ctrDto = dto as ClanTopsResponseDto;
            // Replies with an undefined type are logged and not stored, so no event fires for
            // them.
            if (ctrDto.topType == ClanTopsType.undefined) {
                Log.Error("[ClanTops] undefined tops type");
                return;
            }
            _data[ctrDto.topType] = ctrDto.infos;
            GetTopsEvent.Fire(ctrDto.topType);
        }
        #endregion
    }
}
