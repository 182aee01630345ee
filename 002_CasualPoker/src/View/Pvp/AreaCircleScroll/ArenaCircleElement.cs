/*
 * Draws one arena in the circle scroll as an icon picked by the arena's buy-in id. Init caches the
 * icon's sprite, so Init must run before SetAlpha or SetDepth. Those two calls then fade and layer
 * that sprite.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.View.Common;
using CasualPoker.View.UIIcons;
using CircleScroll;
using UnityEngine;

namespace CasualPoker.View.Pvp.AreaCircleScroll
{
    public class ArenaCircleElement : BaseCircleScrollElement
    {
        [SerializeField]
        protected UIIconAtlasBase _arenaIcon;
        
        private UISprite _iconSprite;

        public override void Init(BaseCircleScrollParams p)
        {
            base.Init(p);
            
            _iconSprite = _arenaIcon.GetSprite();
        }

        public override void SetAlpha(float value)
        {
            _iconSprite.alpha = value;
        }

        public override void SetDepth(int value)
        {
            _iconSprite.depth = value;
        }

        protected override void SetData(ICircleScrollData data)
        {
            var ad = data as ArenaCircleData;
            // The data must be an ArenaCircleData. Any other type makes ad null, and reading
            // ad.arena then throws.
            _arenaIcon.SetIconName(ad.arena.GetBuyinId());
        }

        protected override void ClearData()
        {
            //nothing
        }
    }
}
