// Stand-in for Unity's FormerlySerializedAs (UnityEngine.Serialization): names a field's old serialized name.
using System;

namespace UnityEngine.Serialization {
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute {
        private readonly string _oldName;
        public FormerlySerializedAsAttribute(string oldName) { _oldName = oldName; }
    }
}
