// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): no Java here; calls do nothing and return default.
using System;

namespace UnityEngine {
    public class AndroidJavaObject : IDisposable {
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        internal string className { get; private set; }

        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
