/*
 * Lazily creates one instance per type T on first access. The getter ignores Activator's result
 * because the constructor stores this as s_instance, so T must be the derived class itself.
 */
using System;

public class Singleton<T> where T : class, new() {
    protected static T s_instance;

    public static T instance {
        get {
            if (s_instance == null) { 
                Activator.CreateInstance<T>();
            }
            return s_instance;
        }
    }

    protected Singleton() {
        DebugUtils.Assert(s_instance == null, "[Singleton] already instantiated!");
        s_instance = this as T;
        DebugUtils.Assert(s_instance != null, "[Singleton] generic parameter should be the derivated class!");
    }
}
