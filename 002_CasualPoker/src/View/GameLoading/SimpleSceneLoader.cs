/*
 * Game loader that wraps a SceneLoader for the scene named by the subclass, loading it in Single
 * mode so it replaces the open scenes.
 */
using System;
using NorleTia.Loading;
using UnityEngine.SceneManagement;

// ReSharper disable once CheckNamespace
namespace CasualPoker.View.GameLoading
{
    public abstract class SimpleSceneLoader : GameLoader
    {
        protected override ILoader GetLoaderToWrap()
        {
            return new SceneLoader(GetSceneToLoadName(), 1f, LoadSceneMode.Single);
        }

        protected abstract string GetSceneToLoadName();
    }
}
