/*
 * Pools copies of a Unity prefab. New objects are instantiated from it, and destroying one
 * destroys its whole GameObject, not only the component.
 */
using UnityEngine;

public class PrefabPool<TObject> : ObjectsPool<TObject> where TObject : Component {
    protected TObject m_Prefab;
    
    public PrefabPool(TObject aPrefab) {
        this.m_Prefab = aPrefab;
    }
    
    protected override TObject createObject() {
        return Object.Instantiate(this.m_Prefab);
    }
    
    protected override void destroyObject(TObject aObj) {
        Object.Destroy(aObj.gameObject);
    }
}
