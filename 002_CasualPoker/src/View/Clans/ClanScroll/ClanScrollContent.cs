/*
 * One cell of the virtualized clan event list. It borrows a CSItem from the pool that fits the
 * event type, keeps it while the type stays compatible, and returns it on release. The cell's
 * height is its view's height, or 0 when it has no view.
 */
using CasualPoker.Model.Clans.Events;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class ClanScrollContent : Scroll.Content.VariousHeightContent
    {
        private CSItemPool _elementPool;
        private CSItem _view;
        
        public CSItem view { get { return _view; } }
        
        public ClanScrollContent()
        {   
        }

        public void Init(CSItemPool pool)
        {
            _elementPool = pool;
        }
        
        public override void SetData(Scroll.Content.BaseContentData data)
        {
            ClanScrollContentData clanData = data as ClanScrollContentData;
            
            // Assumes the data is ClanScrollContentData; the view is synced before the new data is
            // pushed into it.
            SyncView(clanData);

            _view.SetData(clanData.data);
        }

        public void UpdateData(ClanEvent e)
        {
            // Only the event the view already shows is updated in place, which lets CSBattleItem
            // animate the change.
            if (_view != null && _view.eventData != null && _view.eventData.id == e.id)
            {
                _view.SetData(e);
            }
            else
            {
                NorleTia.Log.Error("[ClanScrollContent] view is not ready to update data: " + e.id);
            }
        }
        
        public override int GetHeight()
        {
            if (_view == null)
            {
                return 0;
            }
            
            return _view.height;
        }

        public override void ReleaseView()
        {
            if (_view != null)
            {
                _elementPool.ReturnView(_view);
                _view = null;
            }
        }
        
        #region Private Methods

        private void SyncView(ClanScrollContentData csData)
        {                        
            // Events whose types simplify to the same kind reuse the current view; any other type
            // swaps it for a pooled view of the right kind.
            if (_view != null && _view.simplifiedDataType != CSItemPool.SimplifyType(csData.data.type))
            {
                ReleaseView();
            }
            
            if (_view == null)
            {
                _view = _elementPool.GetView(csData.data);
                
                _view.transform.SetParent(transform);
                TransformUtils.ResetPosAndScale(_view.transform);
                
                NGUITools.MarkParentAsChanged(_view.gameObject);
            }
        }

        #endregion
    }
}
