using System;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response;
using CasualPoker.Logic.Controllers.Dispatcher;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Logic.Containers
{
    /// <summary>
    /// One part of the game data: it sends its request through the dispatcher it was given,
    /// keeps what its response carries, and raises OnDataReady once that has arrived.
    /// </summary>
    public abstract class BaseDataContainer : OneCommandDispathcerHolder
    {
        public event Action<BaseDataContainer> OnDataReady;

        public bool isDataReady { get; private set; }

        /// <summary>
        /// Game data is requested by the controller that owns the containers, whatever the
        /// authorization state.
        /// </summary>
        public override bool requireAuthorization
        {
            get { return false; }
        }

        /// <summary>
        /// The request that asks the server for this part of the data.
        /// </summary>
        protected abstract EServerCommand requestCommand { get; }

        /// <summary>
        /// Takes the data out of the response; returns false when the response is not the one
        /// this container waits for.
        /// </summary>
        protected abstract bool StoreData(ResponseDto dto);

        public void RequestData()
        {
            SendCommand(new BaseRequestDto(requestCommand));
        }

        protected override void HandleResponse(ResponseDto dto)
        {
            if (!StoreData(dto))
            {
                return;
            }

            isDataReady = true;
            if (OnDataReady != null)
            {
                OnDataReady(this);
            }
        }
    }
}
