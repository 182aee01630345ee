/*
 * Receives two server messages, the full news list and single update notices, and passes each on
 * to subscribers through its own event. It also sends a request for up to five news items. An
 * update of type must is what MainController reacts to by setting its must-update flag and
 * resetting, which stops the restart loop. NewsInfo is the read-only record carried by both
 * events.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Request.News;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.News;

namespace CasualPoker.Logic.Controllers.News
{
    public class NewsController : BaseDispatcherHolder
    {
        const int REQUEST_NEWS_LIMIT = 5;
        
        /// <summary>
        /// Because this is false, MainController hands over the session dispatcher as soon as the
        /// session starts, before login. Update notices can therefore arrive before authorization.
        /// Sending still requires authorization, as the override below says.
        /// </summary>
        public override bool requireAuthorization => false;

        public event Action<NewsInfo> OnUpdateRecieved;
        public event Action<List<NewsInfo>> OnNewsRecieved;
        
        protected override void HandleResponse(ResponseDto dto)
        {
            // Only the two commands in COMMANDS are registered, so any response other than NewsAll
            // is treated as an update.
            if (dto.type == EClientCommand.NewsAll)
            {
                HandleNews(dto);
                return;
            }
            
            HandleUpdate(dto);
        }

        static readonly EClientCommand[] COMMANDS = {EClientCommand.NewsAll, EClientCommand.NewsUpdate};
        protected override EClientCommand[] commands => COMMANDS;

        protected override bool requireAuthorizationForSending => true;

        public void RequestNews()
        {
            // Asks for at most REQUEST_NEWS_LIMIT (5) items; the reply arrives later through
            // OnNewsRecieved.
            SendCommand(new NewsRequestDto(REQUEST_NEWS_LIMIT));
        }

        void HandleUpdate(ResponseDto obj)
        {
            UpdateResponseDto updateResponse = obj as UpdateResponseDto;
            OnUpdateRecieved.Fire(updateResponse.updateInfo);
        }

        void HandleNews(ResponseDto obj)
        {
            NewsResponseDto newsResponse = obj as NewsResponseDto;
            OnNewsRecieved.Fire(newsResponse.news);
        }
    }
    
    public class NewsInfo
    {
        /// <summary>
        /// The value must makes MainController stop the normal restart flow; no and recommend are
        /// passed on without that effect.
        /// </summary>
        public enum EType
        {
            no,
            recommend,
            must
        }

        public readonly string header;
        public readonly string text;
        public readonly DateTime date;
        public readonly string buttonLabel;
        public readonly EType type;
        public readonly string imgUrl;
        public readonly bool isNew;
        
        public NewsInfo(string header, string text, DateTime date, string buttonLabel, EType type, string imgUrl, bool isNew)
        {
            this.header = header;
            this.text = text;
            this.date = date;
            this.buttonLabel = buttonLabel;
            this.type = type;
            this.imgUrl = imgUrl;
            this.isNew = isNew;
        }
    }
}
