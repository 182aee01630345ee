/*
 * Lets a singleton be dropped, so the next instance access builds a new one.
 */
using System;

public class DisposableSingleton<T> : Singleton<T>, IDisposable where T : class, new() {
    public void Dispose() {
        s_instance = null;
    }
}
