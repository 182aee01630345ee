/*
 * Tracks the tutorial step stored on the server. SetTutorStep records the step locally and sends
 * it. Each TutorialInfo response overwrites the step and raises OnStateUpdated. The step "START"
 * marks the initial state.
 */
using CasualPoker.Logic.Controllers.Dispatcher;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Main;

using System;

namespace CasualPoker.Logic.Tutor
{
    public class TutorState : OneCommandDispathcerHolder
    {
        public event Action OnStateUpdated;

        private const string INIT_STEP = "START";
        //==================
        public string serverStep { get; private set; }
        //==================
        public bool isInitStep
        {
            get { return (serverStep == INIT_STEP); }
        }
        //==================
        public void SetTutorStep(string step)
        {
            // The local step changes before the request goes out, so isInitStep reflects the new
            // step right away, until the next TutorialInfo response overwrites it.
            serverStep = step;

            var dto = new SetTutorialStepRequestDto(step);
            SendCommand(dto);
        }

        //==================
        public override bool requireAuthorization
        {
            get { return false; }
        }

        protected override bool requireAuthorizationForSending
        {
            get { return true; }
        }
        //==================
        protected override void HandleResponse(ResponseDto dto)
        {
            var tutorialDto = dto as TutorialInfoResponseDto;
            serverStep = tutorialDto.step;

            OnStateUpdated.Fire();
        }
        //==================
        protected override EClientCommand command
        {
            get { return EClientCommand.TutorialInfo; }
        }
    }
}
