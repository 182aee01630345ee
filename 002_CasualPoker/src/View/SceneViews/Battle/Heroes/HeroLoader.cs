/*
 * Loads the rival hero's battle asset through the scene bundle base class, using bundle and asset
 * names built from the rival's hero id. If the loaded object has a HeroView, animation requests
 * are forwarded to it; otherwise the object is placed under the test image parent.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.GameLoading.Scene;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Heroes
{
    public class HeroLoader : SceneBundleAssetBehaviour
    {
        [SerializeField]
        protected Transform _testImageParent;



        private HeroView _view;
        private int _rivalHeroId;


        protected override string bundleName
        {
            get
            {
                return ViewConstants.GetBattleBundleNameForHero(_rivalHeroId);
            }
        }


        protected override string assetName
        {
            get
            {
                return ViewConstants.GetObjectNameInBattleBundle(_rivalHeroId);
            }
        }



        /// <summary>
        /// Returns false until a HeroView has loaded, so callers such as EmojiView can call it at
        /// any time.
        /// </summary>
        public bool TryRunAnimation(string animName)
        {
            if (_view != null)
            {
                return _view.TryRunAnimation(animName);
            }
            else
            {
                return false;
            }
        }



        protected override void InitBundleAndAssetNames(MainController mc)
        {
            // bundleName and assetName read _rivalHeroId, so this must run before either is used.
            _rivalHeroId = mc.battleController.rival.heroId;
        }


        protected override void HandleLoadedObject(GameObject go)
        {
            base.HandleLoadedObject(go);

            _view = go.GetComponent<HeroView>();

            if (_view == null)
            {
                // Passing false keeps the object's local position, rotation and scale, now
                // relative to the new parent.
                go.transform.SetParent(_testImageParent, false);
            }
        }
    }
}
