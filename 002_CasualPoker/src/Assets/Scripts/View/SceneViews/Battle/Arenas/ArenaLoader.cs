/*
 * Supplies the bundle and asset names that the scene bundle base class reads through the
 * overridden properties. Both init paths call the base method first and then fill the two fields,
 * from the battle's arena id or, on the fallback path, from a fixed id.
 */
using CasualPoker.View.Common;
using CasualPoker.View.GameLoading.Scene;
using CasualPoker.Logic.Controllers;

namespace Assets.Scripts.View.SceneViews.Battle.Arenas
{
    public class ArenaLoader : SceneBundleAssetBehaviour
    {
        private string _bundleName;
        private string _assetName;
        
        protected override string bundleName => _bundleName;

        protected override string assetName => _assetName;
        
        protected override void InitBundleAndAssetNames(MainController mc)
        {
            base.InitBundleAndAssetNames(mc);
            SetupNames(mc.battleController.arenaId);
        }

        protected override void InitBundleAndAssetNamesFallback(MainController mc)
        {
            base.InitBundleAndAssetNamesFallback(mc);
            SetupNames("1");
        }

        private void SetupNames(string arenaId)
        {
            var viewId = ArenaExtensions.GetViewId(arenaId);
            // If the view id is X, the bundle is "arenas/X" and the asset is "X".
            _bundleName = $"arenas/{viewId}";
            _assetName = viewId;
        }
    }
}
