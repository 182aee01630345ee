/*
 * Keeps reusable objects in two sets, idle ones in m_Pool and handed-out ones in m_ActiveObjects.
 * GetObject moves one from idle to active and builds a new one through the subclass's createObject
 * when none is idle. ReturnObject moves one back, Flush moves every active object back at once,
 * and Clear destroys both sets through destroyObject. The events report each of these moves.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Simple objects pool
/// </summary>
public abstract class ObjectsPool<TObject> where TObject : class {
    private HashSet<TObject> m_Pool;
    private HashSet<TObject> m_ActiveObjects;
    
    public int activeObjectsCount {get{return this.m_ActiveObjects.Count;}}
    
    public event Action<TObject> OnCreateObject;
    public event Action<TObject> OnDestroyObject;
    public event Action<TObject> OnFlushObject;
    public event Action<TObject> OnReturnObject;
    
    protected ObjectsPool() {
        this.m_Pool = new HashSet<TObject>();
        this.m_ActiveObjects = new HashSet<TObject>();
    }

    public TObject GetObject() {
        TObject result = null;
        if (this.m_Pool.Count > 0) {
            // HashSet has no pop, so the first enumerated element is taken, and which idle object
            // comes back is not defined.
            var enumerator = this.m_Pool.GetEnumerator();
            enumerator.MoveNext();
            result = enumerator.Current;
            this.m_Pool.Remove(result);
        } else {
            result = this.createObject();
            // OnCreateObject fires only for newly built objects, not for reused ones.
            this.OnCreateObject.Fire(result);
        }
        
        this.m_ActiveObjects.Add(result);
        return result;
    }
    
    protected abstract TObject createObject();
    protected abstract void destroyObject(TObject aObj);

    public virtual void ReturnObject(TObject aObj) {
        var rAr = this.m_ActiveObjects.Remove(aObj);
        DebugUtils.Assert(rAr, "[ObjectsPool] object is not in the active list: " + aObj);
        var rP = this.m_Pool.Add(aObj);
        this.OnReturnObject.Fire(aObj);
        DebugUtils.Assert(rP,  "[ObjectsPool] object is already in the pool: " + aObj);
    }
    
    public void Flush() {
        foreach (var activeObject in this.m_ActiveObjects) {
            this.m_Pool.Add(activeObject);
            this.OnFlushObject.Fire(activeObject);
        }
        // The set is cleared after the loop because a HashSet can't change while it is enumerated.
        // For the same reason, OnFlushObject handlers must not call GetObject or ReturnObject.
        this.m_ActiveObjects.Clear();
    }
    
    public void Clear() {
        foreach (var pooledObject in this.m_Pool) {
            // OnDestroyObject fires before the subclass destroys the object.
            this.OnDestroyObject.Fire(pooledObject);
            this.destroyObject(pooledObject);
        }
        this.m_Pool.Clear();
        
        foreach (var activeObject in this.m_ActiveObjects) {
            this.OnDestroyObject.Fire(activeObject);
            this.destroyObject(activeObject);
        }
        this.m_ActiveObjects.Clear();
    }
}
