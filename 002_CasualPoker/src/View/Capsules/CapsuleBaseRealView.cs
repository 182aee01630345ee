/*
 * Gives capsule views a helper that passes a capsule open request to the global events manager.
 */
using CasualPoker.Model.Capsules;
using CasualPoker.View.SceneViews.Base;

namespace CasualPoker.View.Capsules
{
    public abstract class CapsuleBaseRealView : EventListenersBehaviour
    {
        protected void OnOpenCapsule(CapsuleType type)
        {
            MainViewController.instance.allEventsManager.StartOpenCapsule(type);
        }
    }
}
