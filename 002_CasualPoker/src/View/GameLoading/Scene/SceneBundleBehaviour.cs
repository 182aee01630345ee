/*
 * Base for scene objects that load bundle content when started with the main controller and bundle
 * manager, and then raise OnLoadComplete with themselves.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Bundles;

namespace CasualPoker.View.GameLoading.Scene
{

public abstract class SceneBundleBehaviour : UnityEngine.MonoBehaviour {

    public event Action<SceneBundleBehaviour> OnLoadComplete;

    public abstract void StartLoading(MainController mc, BundleGameManager bm);

    protected void IssueOnLoadComplete()
    {
        OnLoadComplete.Fire(this);
    }
}

}
