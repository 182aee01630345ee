/*
 * Base for tutor commands. It reads three shared settings from each command's JSON data: the
 * server step recorded when the command completes, a skip-logic string evaluated by
 * TSkipCommandLogic, and whether a matched server step counts as a rewind step.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Base;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using TinyJSON;

namespace CasualPoker.Logic.Tutor.Scenario
{
    public abstract class TCommand : ScenarioCommand
    {
        protected readonly TutorContext _context;

        private string _serverStep;
        private string _skipLogic;
        private bool _notRewindStep;

        public TCommand(TutorContext c, ProxyObject data)
        {
            _context = c;
            // Parse is virtual and is called here, so an override runs before the subclass
            // constructor body.
            Parse(data);
        }

        public string serverStep => _serverStep;
        /// <summary>
        /// True unless the data sets notRewindStep. TActiveScenario.GetRewindCount uses it to
        /// decide whether to jump past the matched step.
        /// </summary>
        public bool rewindStep => !_notRewindStep;

        protected override bool IsNeedToSkip()
        {
            return TSkipCommandLogic.IsNeedToSkip(_context.mainController, _skipLogic);
        }

        protected virtual void Parse(ProxyObject data)
        {
            _serverStep = data.GetValueSave<string>("serverStep");
            _skipLogic = data.GetValueSave<string>("skipLogic");
            _notRewindStep = data.GetValueSave<bool>("notRewindStep");
        }
    }
}
