/*
 * Base for a scenario's start condition and its finished flag. Subclasses subscribe to game events
 * in Activate and call MarkReadyToStart or MarkAsCanNotStart. Deactivate clears readiness and then
 * runs the subclass cleanup. A scenario counts as finished when the user options hold MARK under
 * the scenario type's name, which MarkAsFinished writes unless the scenario may run several times.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario
{
    public abstract class TScenario
    {
        private const string MARK = "1";
        
        public readonly TScenarioParseData data;
        protected readonly MainController _mainController;

        public abstract void Activate();
        protected abstract void DeactivateInternal();
        
        public TScenario(TScenarioParseData data, MainController mainController)
        {
            this.data = data;
            _mainController = mainController;
        }

        /// <summary>
        /// Writes the mark unconditionally, unlike MarkAsFinished, which checks multipleRunScenario
        /// first.
        /// </summary>
        public static void MarkScenarioAsFinished(MainController mc, TScenarioParseData.EScenarioType type)
        {
            mc.userController.options.SetValue(type.ToString(), MARK);
        }

        public bool isFinished => IsFinished(data.type);
        public bool readyToStart { get; private set; }

        public event Action OnReadyToStart;
        public event Action OnReadyToStartInstant;
        public event Action OnCantStart;
        
        /// <summary>
        /// Filled by subclasses when their trigger fires. TActiveScenario passes it to macros that
        /// are inserted without arguments.
        /// </summary>
        public Dictionary<string, object> macrosArguments { get; protected set; }
        
        public virtual bool needInstantStart => false;
        public virtual bool needToSendTutorSteps => data.canSendTutorSteps;

        /// <summary>
        /// Null means TActiveScenario blocks its default set of auto-shown windows.
        /// </summary>
        public virtual EWindowType[] GetCustomBlockedWindows()
        {
            return null;
        }

        public void Deactivate()
        {
            readyToStart = false;
            DeactivateInternal();
        }

        public void MarkAsFinished()
        {
            if (data.multipleRunScenario)
            {
                return;
            }
            
            MarkScenarioAsFinished(_mainController, data.type);
        }

        protected bool IsFinished(TScenarioParseData.EScenarioType scenarioType)
        {
            return _mainController.userController.options.GetValue(scenarioType.ToString()) == MARK;
        }
        
        protected void CanNotStartError(string errorMessage)
        {
            MarkAsCanNotStart();
            Debug.LogError(errorMessage);
        }
        
        /// <summary>
        /// A scenario that can't start is also marked finished, so isFinished turns true for a
        /// single-run scenario. Multi-run scenarios stay unmarked.
        /// </summary>
        protected void MarkAsCanNotStart()
        {
            MarkAsFinished();
            OnCantStart.Fire();
        }

        protected void MarkReadyToStart()
        {
            readyToStart = true;
            
            // needInstantStart picks which of the two ready events fires, and exactly one of them
            // fires per call.
            if (needInstantStart)
            {
                OnReadyToStartInstant.Fire();
            }
            else
            {
                OnReadyToStart.Fire();
            }
        }
    }
}
