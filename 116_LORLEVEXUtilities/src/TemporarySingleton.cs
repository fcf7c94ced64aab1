/*
 * Shares one lazily created disposable object among any number of users and disposes it when the
 * last user lets go. GetInstance builds the object through the factory when none exists, raises
 * the count and returns a Holder. Disposing or finalizing that Holder calls RemoveRef, which at
 * zero disposes and forgets the object, so the next GetInstance builds a fresh one. Both methods
 * touch m_object and m_refCount only under m_lockObject.
 */
using System;
namespace LORLEVEX.Utilities
{
    public class TemporarySingleton<T> where T : class, IDisposable
    {
        private Func<T> m_createMethod;
        private object m_lockObject = new object();

        private T m_object;
        private int m_refCount;
        public sealed class Holder : IDisposable
        {
            private TemporarySingleton<T> m_owner;
            public T Value { get; private set; }

            internal Holder(TemporarySingleton<T> owner, T value)
            {
                m_owner = owner;
                this.Value = value;
            }

            /// <summary>
            /// The finalizer also releases the reference, so an undisposed Holder still lets the
            /// count reach zero, only later.
            /// </summary>
            ~Holder()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Dispose(true);
            }

            private void Dispose(bool disposing)
            {
                if (this.Value.IsNull())
                    return;

                this.Value = null;
                m_owner.RemoveRef();
            }
        }


        public TemporarySingleton(Func<T> createMethod)
        {
            if (createMethod.IsNull())
                throw new ArgumentNullException("createMethod");
            m_createMethod = createMethod;
        }

        public Holder GetInstance()
        {
            lock (m_lockObject)
            {
                if (m_object.IsNull())
                {
                    // If the factory throws, the count is not raised and m_object stays unset, so
                    // the next call retries.
                    m_object = m_createMethod();
                }
                m_refCount++;
                return new Holder(this, m_object);
            }
        }

        private void RemoveRef()
        {
            lock (m_lockObject)
            {
                m_refCount--;
                if (m_refCount == 0)
                {
                    // Once runtime shutdown has begun, the object is only dropped, not disposed.
                    if (Environment.HasShutdownStarted)
                    {
                        m_object = null;
                        return;
                    }
                    m_object.Dispose();
                    m_object = null;
                }
            }
        }
    }
}
