/*
 * Keeps a client-side snapshot of the player's quests, filled only from QuestsAll responses.
 * RequestDataUpdate asks the server for that snapshot. CompleteQuest and ReplaceQuest send a
 * single-quest command with the id as the idQuest parameter and leave the local data untouched.
 * Until the first QuestsAll response arrives the properties hold their defaults: quests is null
 * and maxActiveQuestsCount is zero, so readers should wait for DataUpdated.
 */
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Quests;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Quests;
using CasualPoker.Dto.Request;

namespace CasualPoker.Logic.Controllers
{
    public class QuestController : IQuestController
    {
        readonly ICommandDispatcher _dispatcher;
        
        public QuestController(ICommandDispatcher cd)
        {
            _dispatcher = cd;
            _dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.QuestsAll, HandleQuestsAll);
        }

        /// <summary>
        /// Raised after HandleQuestsAll has replaced all four snapshot values, so subscribers read
        /// a consistent set.
        /// </summary>
        public event System.Action DataUpdated;
        
        public Utils.TimeMark timeRemainToChange { get; private set; }
        public Utils.TimeMark timeRemainToGetNew { get; private set; }
        public int maxActiveQuestsCount { get; private set; }
        public Quest[] quests { get; private set; }

        public void CompleteQuest(int id)
        {
            var q = QuestsControllerHelper.FindQuest(this, id);
            SendQuestCommand(EServerCommand.QuestsComplete, id);
        }

        public void ReplaceQuest(int id)
        {
            var q = QuestsControllerHelper.FindQuest(this, id);
            SendQuestCommand(EServerCommand.QuestsReplace, id);
        }

        public void RequestDataUpdate()
        {
            _dispatcher.SendCommand(new BaseRequestDto(EServerCommand.QuestsAll));
        }

        void HandleQuestsAll(ResponseDto dto)
        {
            QuestsAllResponseDto r = dto as QuestsAllResponseDto;
            // All four values are overwritten together from the response, with no merging into
            // earlier data.
            timeRemainToChange = r.timeRemainChange;
            timeRemainToGetNew = r.timeRemainNew;
            maxActiveQuestsCount = r.maxActiveQuestsCount;
            quests = r.quests;
            DataUpdated?.Fire();
        }

        void SendQuestCommand(EServerCommand sc, int id)
        {
            // A generic request carries the server command plus one named parameter, idQuest,
            // holding the quest id.
            GenericRequestDto r = new GenericRequestDto(sc);
            r.SetParam("idQuest", id);
            _dispatcher.SendCommand(r);
        }
    }
}
