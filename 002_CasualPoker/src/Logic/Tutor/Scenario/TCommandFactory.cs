/*
 * Turns parsed command entries into command objects. CreateCommands keeps the input order and maps
 * each entry through a switch on its command type, passing the shared tutor context and the
 * entry's data object to the matching constructor. A type with no case, including none, throws.
 * That aborts the whole list, and with it the TActiveScenario constructor or macro expansion that
 * asked for it. Adding a command type needs both an ECommandType member and a case here.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using Logic.Tutor.Scenario.Commands;

namespace CasualPoker.Logic.Tutor.Scenario
{
    public static class TCommandFactory
    {
        /// <summary>
        /// Used for a scenario's own command list and again for each macro expansion, so both paths
        /// share one mapping. An empty input yields an empty list.
        /// </summary>
        public static List<TCommand> CreateCommands(TutorContext context, List<TScenarioParseData.CommandJson> commandsJson)
        {
            // The capacity matches the input because each entry yields exactly one command or an
            // exception.
            var result = new List<TCommand>(commandsJson.Count);
            
            foreach (var cj in commandsJson)
            {
                result.Add(CreateCommand(context, cj));
            }

            return result;
        }

        /// <summary>
        /// Each constructor receives cj.data as parsed, and the command's Parse reads its fields
        /// from that object.
        /// </summary>
        private static TCommand CreateCommand(TutorContext context, TScenarioParseData.CommandJson cj)
        {
            // The case labels follow the enum member names one to one, so the parsed type alone
            // decides the class.
            switch (cj.type)
            {
                case TScenarioParseData.ECommandType.activateMockGameView:
                    return new TActivateMockGameView(context, cj.data);
                
                case TScenarioParseData.ECommandType.activateClickBlocker:
                    return new TActivateClickBlocker(context, cj.data);
                
                case TScenarioParseData.ECommandType.deactivateClickBlocker:
                    return new TDeactivateClickBlocker(context, cj.data);
                
                case TScenarioParseData.ECommandType.waitForBattleStart:
                    return new TWaitForBattleStart(context, cj.data);
                
                case TScenarioParseData.ECommandType.waitForMainLoader:
                    return new TWaitForMainLoader(context, cj.data);
                
                case TScenarioParseData.ECommandType.setGameViewState:
                    return new TSetGameViewState(context, cj.data);
                
                case TScenarioParseData.ECommandType.clickWidget:
                    return new TClickWidget(context, cj.data);
                
                case TScenarioParseData.ECommandType.anyClick:
                    return new TAnyClick(context, cj.data);
                
                case TScenarioParseData.ECommandType.delay:
                    return new TDelay(context, cj.data);
                
                case TScenarioParseData.ECommandType.waitForUserActions:
                    return new TWaitForUserActions(context, cj.data);
                
                case TScenarioParseData.ECommandType.applyAbility:
                    return new TApplyAbility(context, cj.data);
                
                case TScenarioParseData.ECommandType.rewindToServerStep:
                    return new TRewindToServerStep(context, cj.data);

                case TScenarioParseData.ECommandType.rewindToStepIfTutor:
                    return new TRewindToStepIfTutor(context, cj.data);
                
                case TScenarioParseData.ECommandType.tweenTransform:
                    return new TTweenTransform(context, cj.data);
                
                case TScenarioParseData.ECommandType.setAnimatorEnable:
                    return new TSetAnimatorEnable(context, cj.data);

                case TScenarioParseData.ECommandType.setAnimatorSpeed:
                    return new TSetAnimatorSpeed(context, cj.data);
                
                case TScenarioParseData.ECommandType.waitForAllWindowsClosed:
                    return new TWaitForAllWindowsClosed(context, cj.data);
                
                case TScenarioParseData.ECommandType.rivalAbilityActivateManualMode:
                    return new TRivalAbilityActivateManualMode(context, cj.data);
                
                case TScenarioParseData.ECommandType.rivalAbilityManualModeApply:
                    return new TRivalAbilityManualModeApply(context, cj.data);
                
                case TScenarioParseData.ECommandType.scrollToAbility:
                    return new TScrollToAbility(context, cj.data);
                
                case TScenarioParseData.ECommandType.clickAbility:
                    return new TClickAbility(context, cj.data);
                
                case TScenarioParseData.ECommandType.waitForOpenAbilityAnimation:
                    return new TWaitForOpenAbilityAnimation(context, cj.data);
                
                case TScenarioParseData.ECommandType.waitForWindowClosed:
                    return new TWaitForWindowClosed(context, cj.data);

                case TScenarioParseData.ECommandType.waitForWindowOpened:
                    return new TWaitForWindowOpened(context, cj.data);

                case TScenarioParseData.ECommandType.swapAbilities:
                    return new TSwapAbilities(context, cj.data);
                
                case TScenarioParseData.ECommandType.enterNameAndRequestBattle:
                    return new TEnterNameAndRequestBattle(context, cj.data);
                
                // Here the enum name and the class name differ: markTutorAsFinished builds
                // TMarkTutor.
                case TScenarioParseData.ECommandType.markTutorAsFinished:
                    return new TMarkTutor(context, cj.data);
                
                case TScenarioParseData.ECommandType.bottomButtonClick:
                    return new TBottomButtonClick(context, cj.data);
                
                case TScenarioParseData.ECommandType.readyDailyCapsuleClick:
                    return new TReadyDailyCapsuleClick(context, cj.data);
                
                case TScenarioParseData.ECommandType.setAbilityApplicationTime:
                    return new TSetAbilityApplicationTime(context, cj.data);

                case TScenarioParseData.ECommandType.setDragControllerTutorMode:
                    return new TSetDragControllerTutorMode(context, cj.data);

                // Insert-macro commands are created like the rest. TActiveScenario removes them
                // and puts their expansion in their place before anything starts, so they never
                // run as commands.
                case TScenarioParseData.ECommandType.insertMacrosCommands:
                    return new TInsertMacrosCommands(context, cj.data);
                
                case TScenarioParseData.ECommandType.currentHeroEditDeckClick:
                    return new TCurrentHeroEditDeckClick(context, cj.data);
                
                case TScenarioParseData.ECommandType.lastAbilityInHandClick:
                    return new TLastAbilityInHandClick(context, cj.data);
                
                case TScenarioParseData.ECommandType.tutorBattleHint:
                    return new TTutorBattleHint(context, cj.data);
                
                case TScenarioParseData.ECommandType.waitForAbilityDustAnimationComplete:
                    return new TWaitForAbilityDustAnimationComplete(context, cj.data);
                
                case TScenarioParseData.ECommandType.scrollToBuyingAbility:
                    return new TScrollToBuyingAbility(context, cj.data);
                
                case TScenarioParseData.ECommandType.terminateIfStartBattle:
                    return new TTerminateIfStartBattle(context, cj.data);

                case TScenarioParseData.ECommandType.selectHeroClick:
                    return new TSelectHeroClick(context, cj.data);

                case TScenarioParseData.ECommandType.showPromo:
                    return new TShowPromo(context, cj.data);

                case TScenarioParseData.ECommandType.setExpAnimHeroLock:
                    return new TSetExpAnimHeroLock(context, cj.data);

            }

            // Reached for none and for any member without a case. The message includes the type to
            // help track down the data entry.
            throw new Exception("[TCommandFactory] can't create command for: " + cj.type);
        }
    }
}
