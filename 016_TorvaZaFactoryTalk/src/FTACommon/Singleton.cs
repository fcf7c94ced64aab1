/*
 * Provides one lazily created shared instance of T, built by reflection through its non-public
 * constructor on first access. The getter's unlocked null check is repeated under the lock, so
 * concurrent first callers create only one instance.
 */
using System;

namespace TorvaZa.FactoryTalk.FTACommon
{
    public class Singleton<T> where T: class
    {
        private static T sharedInstance = null;
        private static object initLock = new object();

        public static T SharedInstance
        {
            get
            {
                if (sharedInstance == null)
                    CreateInstance();

                return sharedInstance;
            }
        }

        private static void CreateInstance()
        {
            lock (initLock)
            {
                if (sharedInstance == null)
                {
                    Type t = typeof(T);

                    // GetConstructors lists only public constructors, so any public constructor on
                    // T causes an InvalidOperationException.
                    if (t.GetConstructors().Length > 0)
                        throw new InvalidOperationException(); //a type with a public constructor cannot be a singleton

                    sharedInstance = (T)Activator.CreateInstance(t, true);
                }
            }
        }
    }
}
