/*
 * A prefab pool whose new objects come from the parent GameObject's AddChild, called with the
 * prefab and the two flags given to the constructor. Destruction comes from PrefabPool.
 */
using UnityEngine;

public class ParentPrefabPool<TObject> : PrefabPool<TObject> where TObject : Component {
    private GameObject m_Parent;
    private bool m_ResetTransform;
    private bool m_SetLayerRecursive;
    
    public ParentPrefabPool(GameObject aParent, TObject aPrefab, bool aResetTransform, bool aSetLayerRecursive) : base(aPrefab) {
        this.m_Parent = aParent;
        this.m_ResetTransform = aResetTransform;
        this.m_SetLayerRecursive = aSetLayerRecursive;
    }
    
    protected override TObject createObject() {
        return this.m_Parent.AddChild(this.m_Prefab, this.m_ResetTransform, this.m_SetLayerRecursive);
    }
}
