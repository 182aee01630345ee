/*
 * Runs one tutor scenario as an ordered list of commands. The constructor builds the commands from
 * the scenario's JSON, expands insert-macro commands in place, and subscribes to every command's
 * completion and fatal-error events. Start registers this instance as the static current scenario,
 * blocks windows, activates the tutor context and starts the first command. Each completed command
 * records its server step and starts the next one. Running past the last command, a fatal error
 * and Terminate all go through FinishScenario, which clears the static slot, unblocks the windows,
 * deactivates the context and unsubscribes from the commands.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Base;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario
{
    public class TActiveScenario
    {
        /// <summary>
        /// Set in Start and cleared in FinishScenario. The static MarkTutorAsFinished and
        /// RewindToServerStep reach the running scenario through it, and while it is null they only
        /// log an error.
        /// </summary>
        private static TActiveScenario _sCurScenario;

        private readonly TScenario _scenarioData;
        private readonly List<TCommand> _allCommands;
        private readonly TutorContext _context;    

        /// <summary>
        /// Index of the running command. It is -1 until Start, so the first NextCommand moves it to
        /// 0.
        /// </summary>
        private int _curCommand;
        /// <summary>
        /// A pending jump set by RewindToStep and used up by the next NextCommand. The running
        /// command is not interrupted; the jump takes effect when it completes.
        /// </summary>
        private int _rewindCount;
        
        public event Action<TActiveScenario> OnComplete;
        public event Action<TActiveScenario> OnFatalError;
        
        public TActiveScenario(TutorContext context, TScenario scenarioData)
        {
            _context = context;
            _scenarioData = scenarioData;
            _curCommand = -1;

            _allCommands = TCommandFactory.CreateCommands(context, _scenarioData.data.commandsJson);
            // Expansion runs before the subscription loop, so the loop subscribes to the expanded
            // commands and never to the removed insert-macro commands.
            ExecuteMacroses(_allCommands);

            foreach (TCommand cmd in _allCommands)
            {
                cmd.OnComplete += OnCommandComplete;
                cmd.OnFatalError += OnCommandFatalError;
            }
        }

        public static void MarkTutorAsFinished()
        {
            if (_sCurScenario == null)
            {
                Debug.LogError("[TActiveScenario] null active scenario");
                return;
            }

            _sCurScenario._scenarioData.MarkAsFinished();
        }

        public static void RewindToServerStep()
        {
            if (_sCurScenario == null)
            {
                Debug.LogError("[TActiveScenario] null active scenario");
                return;
            }

            _sCurScenario.RewindToStep();
        }

        public TScenarioParseData.EScenarioType lastScenarioType => _scenarioData.data.type;
        
        public void Start()
        {
            _sCurScenario = this;
            BlockWindows();
            _context.Activate();

            // When set, the scenario is marked finished before any command runs, and NextCommand
            // skips marking it again at the end.
            if (_scenarioData.data.markScenarioAtTheBeginning)
            {
                _scenarioData.MarkAsFinished();
            }

            NextCommand();
        }

        public void Terminate()
        {
            // Before Start there is no command to terminate. Terminate finishes the scenario
            // without raising OnComplete.
            if (_curCommand >= 0)
            {
                _allCommands[_curCommand].Terminate();
            }

            FinishScenario();
        }

        private void RewindToStep()
        {
            _rewindCount = GetRewindCount();
        }

        /// <summary>
        /// Searches forward from the current command for the one whose serverStep equals the stored
        /// server step. If that command is a rewind step, the result lands on the next later
        /// command that has a server step; otherwise it lands on the match itself. Example: current
        /// 1, match at 4 with rewindStep, next step at 6, so it returns 5 and NextCommand starts
        /// command 6. A result of 0 lets NextCommand advance by one as usual.
        /// </summary>
        private int GetRewindCount()
        {
            string curStep = _context.tutorState.serverStep;
            int rewindStepNum = -1;

            for (var i = _curCommand; i < _allCommands.Count; i++)
            {
                if (_allCommands[i].serverStep == curStep)
                {
                    rewindStepNum = i;
                    break;
                }
            }

            // A match is never behind the current command, so this branch catches the not-found
            // value -1 while a command is running.
            if (rewindStepNum < _curCommand)
            {
                return 0;
            }

            if (_allCommands[rewindStepNum].rewindStep)
            {
                for (var i = rewindStepNum + 1; i < _allCommands.Count; i++)
                {
                    if (!string.IsNullOrEmpty(_allCommands[i].serverStep))
                    {
                        return i - _curCommand;
                    }
                }

                // With no later server step, the code falls through and starts the matched command
                // itself.
                Debug.LogErrorFormat("[TActiveScenario] can't find next step: {0}", curStep);
            }

            return rewindStepNum - _curCommand;
        }

        private void ExecuteMacroses(List<TCommand> commands)
        {
            // Walking backwards keeps the indices of the earlier, not yet visited commands valid
            // after RemoveAt and InsertRange. Example: [A, M, B], where M expands to [X, Y],
            // becomes [A, X, Y, B]. Macros nested inside X or Y are expanded first by the
            // recursive call.
            for (int i = commands.Count - 1; i >= 0; i--)
            {
                if (!(commands[i] is Commands.TInsertMacrosCommands cImc))
                {
                    continue;
                }

                commands.RemoveAt(i);
                List<TCommand> mcmds = CreateMarcosCommands(cImc.macrosName, cImc.arguments, cImc.strictArguments);
                ExecuteMacroses(mcmds);
                commands.InsertRange(i, mcmds);
            }
        }

        private List<TCommand> CreateMarcosCommands(string macrosName, Dictionary<string, object> arguments, bool strictArguments)
        {
            // A null argument set falls back to the scenario's macrosArguments, which some
            // scenario types fill when their trigger fires.
            if (arguments == null)
            {
                arguments = _scenarioData.macrosArguments;
            }

            List<TScenarioParseData.CommandJson> commandJsons = 
                _context.macros.CreateMacrosCommands(macrosName, arguments, strictArguments);
            return TCommandFactory.CreateCommands(_context, commandJsons);
        }

        private void NextCommand()
        {
            // A pending rewind replaces the usual step of one. Example: current 2 with a rewind
            // count of 3 starts command 5, skipping 3 and 4.
            if (_rewindCount > 0)
            {
                _curCommand += _rewindCount;
                _rewindCount = 0;
            }
            else
            {
                _curCommand++;
            }

            if (_curCommand >= _allCommands.Count)
            {
                if (!_scenarioData.data.markScenarioAtTheBeginning)
                {
                    _scenarioData.MarkAsFinished();
                }

                // Cleanup runs before OnComplete, so listeners already see no current scenario and
                // the windows already unblocked.
                FinishScenario();
                OnComplete.Fire(this);
                return;
            }

            _allCommands[_curCommand].Start();
        }

        private void FinishScenario()
        {
            _sCurScenario = null;
            UnblockWindows();

            if (_context.isActivated)
            {
                _context.Deactivate();
            }

            foreach (TCommand cmd in _allCommands)
            {
                cmd.OnComplete -= OnCommandComplete;
                cmd.OnFatalError -= OnCommandFatalError;
            }
        }

        private void OnCommandFatalError(ScenarioCommand sc)
        {
            // MarkAsFinished has no effect for multi-run scenarios, so those stay unmarked even
            // after a fatal error.
            _scenarioData.MarkAsFinished();
            FinishScenario();
            OnFatalError.Fire(this);
        }

        private void OnCommandComplete(ScenarioCommand sc)
        {
            // The step is stored before advancing, so the tutor state holds the last completed
            // step when the next command starts.
            TrySetServerStep(sc as TCommand);
            NextCommand();
        }

        private void TrySetServerStep(TCommand tc)
        {
            // Commands without a step leave the tutor state untouched. Steps are stored only when
            // the scenario allows sending them.
            if (string.IsNullOrEmpty(tc.serverStep))
            {
                return;
            }

            if (_scenarioData.needToSendTutorSteps)
            {
                _context.tutorState.SetTutorStep(tc.serverStep);
            }
        }

        private void BlockWindows()
        {
            EWindowType[] blockedWindows = GetBlockedWindows();

            foreach (var b in blockedWindows)
            {
                Singleton<WinManager>.instance.BlockWindowShowing(PokerWindowType.Get(b));
            }
        }

        private void UnblockWindows()
        {
            EWindowType[] blockedWindows = GetBlockedWindows();

            foreach (var b in blockedWindows)
            {
                Singleton<WinManager>.instance.UnblockWindowShowing(PokerWindowType.Get(b));
            }
        }

        /// <summary>
        /// BlockWindows and UnblockWindows both call this, so the scenario must return the same set
        /// each time for every block to be undone. A null result from the scenario selects the
        /// default list of auto-shown windows.
        /// </summary>
        private EWindowType[] GetBlockedWindows()
        {
            EWindowType[] blockedWindows = _scenarioData.GetCustomBlockedWindows();
            
            if (blockedWindows == null)
            {
                blockedWindows = PokerWinUtils.AUTO_SHOWED_WINDOWS;
            }
            
            return blockedWindows;
        }

        // ==================================================
        // Debug
        // ==================================================
        [System.Diagnostics.Conditional("ENABLE_COMMANDS_LOG")]
        private static void Log(string message)
        {
        }
    }
}
