using System;

namespace NorleTia.Utils
{
    public static class Snippets
    {
        /// <summary>
        /// Disposes the object if there is one and clears the reference.
        /// </summary>
        public static void Dispose<T>(ref T obj) where T : class, IDisposable
        {
            if (obj != null)
            {
                obj.Dispose();
                obj = null;
            }
        }
    }
}
