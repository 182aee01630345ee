/*
 * A prefab pool that creates each object under a parent Transform. When returnToTheParent is set,
 * it moves objects back under that parent whenever they are returned or flushed.
 */
using UnityEngine;

public class SimpleParentPrefabPool<TObject> : PrefabPool<TObject> where TObject : Component {
    private readonly Transform _parent;
    private readonly bool _resetTransform;
    private readonly bool _returnToTheParent;

    public SimpleParentPrefabPool(Transform parent, TObject aPrefab, bool resetTransform = true, bool returnToTheParent = true) : base(aPrefab) {
        _parent = parent;
        _resetTransform = resetTransform;
        _returnToTheParent = returnToTheParent;

        if (_returnToTheParent) {
            // Flush is not virtual, so flushed objects are reparented through the OnFlushObject
            // event.
            OnFlushObject += FlushObjectHandler;
        }
    }

    public override void ReturnObject(TObject aObj) {
        if (_returnToTheParent) {
            // This runs before base.ReturnObject, so OnReturnObject handlers already see the
            // object under the parent. Passing false keeps local values, so the world pose may
            // change.
            aObj.transform.SetParent(_parent, false);
        }
        base.ReturnObject(aObj);
    }
    
    private void FlushObjectHandler(TObject obj) {
        if (_returnToTheParent) {
            obj.transform.SetParent(_parent, false);
        } else {
            Debug.LogError("[SimpleParentPrefabPool] unexpected OnFlushObject event: " + obj.name);
        }
    }

    protected override TObject createObject() {
        return _parent.AddChildSimple(m_Prefab, _resetTransform, false);
    }
}
