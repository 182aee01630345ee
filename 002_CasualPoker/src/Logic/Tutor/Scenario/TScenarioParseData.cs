/*
 * Holds one scenario definition read from TinyJSON data: its type, priority, four behaviour flags
 * and the ordered list of command entries. Parse fills the fields from a JSON object.
 * ParseCommandsArr turns a JSON array into CommandJson entries, each keeping its command type and
 * its raw data object for the command classes to read later.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;
using TinyJSON;

namespace CasualPoker.Logic.Tutor.Scenario
{
    public class TScenarioParseData
    {
        public EScenarioType type;
        public int priority;

        /// <summary>
        /// When true, TActiveScenario marks the scenario finished at Start instead of after the
        /// last command.
        /// </summary>
        public bool markScenarioAtTheBeginning;
        public bool ignoreAllWithLowerPriority;
        /// <summary>
        /// When true, MarkAsFinished writes nothing, so that path never marks the scenario
        /// finished.
        /// </summary>
        public bool multipleRunScenario;
        /// <summary>
        /// The default for TScenario.needToSendTutorSteps, which decides whether command server
        /// steps reach the tutor state.
        /// </summary>
        public bool canSendTutorSteps;

        public List<CommandJson> commandsJson;

        public void Parse(ProxyObject json)
        {
            // type and priority are read with the indexer, unlike the flags, which use
            // GetValueSave.
            type = json["type"].AsEnum<EScenarioType>();
            priority = json["priority"];
            
            markScenarioAtTheBeginning = json.GetValueSave<bool>("markScenarioAtTheBeginning");
            ignoreAllWithLowerPriority = json.GetValueSave<bool>("ignoreAllWithLowerPriority");
            multipleRunScenario = json.GetValueSave<bool>("multipleRunScenario");
            canSendTutorSteps = json.GetValueSave<bool>("canSendTutorSteps");
            
            var tmpCommandsData = json["commandsJson"] as ProxyArray;
            commandsJson = ParseCommandsArr(tmpCommandsData);
        }

        public static List<CommandJson> ParseCommandsArr(ProxyArray jsonArr)
        {
            // Entries keep the array's order, which is the order in which TActiveScenario runs
            // them.
            var result = new List<CommandJson>(jsonArr.Count);
            
            for (var i = 0; i < jsonArr.Count; i++)
            {
                var cj = new CommandJson();
                cj.Parse(jsonArr[i]);
                result.Add(cj);
            }

            return result;
        }

        public class CommandJson
        {
            public ECommandType type;

            public ProxyObject data;

            public void Parse(Variant json)
            {
                type = json["type"].AsEnum<ECommandType>();
                // data is null when the entry's data value is not a ProxyObject, because "as"
                // yields null.
                data = json["data"] as ProxyObject;
            }
        }

        /// <summary>
        /// TCommandFactory maps these members to command classes. A member it has no case for, such
        /// as none, makes it throw.
        /// </summary>
        public enum ECommandType
        {
            none,
            activateMockGameView,
            activateClickBlocker,
            deactivateClickBlocker,
            waitForBattleStart,
            waitForMainLoader,
            setGameViewState,
            clickWidget,
            anyClick,
            delay,
            waitForUserActions,
            applyAbility,
            rewindToServerStep,
            rewindToStepIfTutor,
            tweenTransform,
            setAnimatorEnable,
            setAnimatorSpeed,
            waitForCapsuleState,
            waitForAllWindowsClosed,
            scrollToAbility,
            clickAbility,
            waitForOpenAbilityAnimation,
            waitForWindowClosed,
            waitForWindowOpened,
            swapAbilities,
            rivalAbilityActivateManualMode,
            rivalAbilityManualModeApply,
            enterNameAndRequestBattle,
            markTutorAsFinished,
            bottomButtonClick,
            readyDailyCapsuleClick,
            setAbilityApplicationTime,
            setDragControllerTutorMode,
            insertMacrosCommands,
            currentHeroEditDeckClick,
            lastAbilityInHandClick,
            tutorBattleHint,
            waitForAbilityDustAnimationComplete,
            scrollToBuyingAbility,
            terminateIfStartBattle,
            selectHeroClick,
            showPromo,
            setExpAnimHeroLock
        }

        /// <summary>
        /// A member's ToString is the user-options key for its finished mark, so renaming a member
        /// changes which stored mark is found.
        /// </summary>
        public enum EScenarioType
        {
            none,
            tutor_battle,
            tutor_battleShanti,
            tutor_battleHammer,
            tutor_battleOtto,
            tutor_battleFlash,
            tutor_rivalAbility,
            tutor_enterName,
            tutor_dailyCapsule,
            tutor_battleAbilityHint,
            tutor_getFirstReward,
            tutor_newAbility,
            tutor_victoryWindow,
            tutor_league,
            tutor_abilityDustAnimation,
            tutor_buyAbilityForDust,
            tutor_heroAbility,
            tutor_changeHero,
            tutor_showPromo,
        }
    }
}
