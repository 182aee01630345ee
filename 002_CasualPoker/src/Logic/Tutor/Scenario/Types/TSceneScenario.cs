/*
 * Base for scenarios tied to one scene by name. While active, it listens to Unity scene loads and
 * calls the subclass hook when the named scene loads. It also calls the hook right away on
 * activation if that scene is already the active one.
 */
using CasualPoker.Logic.Controllers;

using UnityEngine.SceneManagement;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public abstract class TSceneScenario : TScenario
    {
        private readonly string _waitSceneName;

        public TSceneScenario(string waitSceneName,
                TScenarioParseData data, MainController mainController)
            : base(data, mainController)
        {
            _waitSceneName = waitSceneName;
        }

        public override void Activate()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;

            // Without this check, a scenario activated after its scene finished loading would not
            // fire until a later load, since sceneLoaded only reports loads that happen after
            // subscribing.
            if (isNeededScene)
                OnNeededSceneIsLoaded();
        }

        protected override void DeactivateInternal()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        protected bool isNeededScene
        {
            get
            {
                var active = SceneManager.GetActiveScene().name;
                return (active == _waitSceneName);
            }
        }

        protected abstract void OnNeededSceneIsLoaded();

        private void OnSceneLoaded(UnityEngine.SceneManagement.Scene sc, LoadSceneMode mode)
        {
            if (sc.name == _waitSceneName)
                OnNeededSceneIsLoaded();
        }
    }
}
