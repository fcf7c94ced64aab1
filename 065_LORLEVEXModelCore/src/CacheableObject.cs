/*
 * Manages the initialize-once and dispose-once lifecycle of catalog-loaded objects, using the
 * instance itself as the lock. BaseInitialize marks the state as in progress, runs the subclass's
 * InternalInitialize outside the lock, and then stores the result. If InternalInitialize throws,
 * the exception is stored as the result and rethrown. InternalDispose can be reached from the
 * dispose path or from the finalizer; it swaps in a disposed result and then calls
 * InternalVirtDispose followed by Dispose.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    ///<summary>an object that can be loaded from a UDC ObjectCatalog</summary>
    public abstract class CacheableObject : ICatalogObject, ICacheableObject
    {
        #region Properties
        public InitResult InitResult
        {
            get { return m_initResult; }
            // Accepts only a failed or succeeded result, and only while the state is still
            // uninitialized. Once BaseInitialize has marked the state as in progress, this setter
            // throws.
            protected internal set
            {
                if (value.InitAmount != InitializedAmount.InitializedFailed && value.InitAmount != InitializedAmount.InitializedSucceeded)
                    throw new Exception("Can only init to failed or succeeded");
                if (InitResult.InitAmount != InitializedAmount.Uninitialized)
                {
                    throw new Exception("Cannot set init result during or after initialization");
                }
                m_initResult = value;
            }
        }

        private InitResult m_initResult = InitResult.GetUnstartedResult();
        #endregion

        #region Constructors
        ///<summary>Returns an instance of the object.</summary>
        internal CacheableObject() { }

        /// <summary> Finalize method </summary>
        ~CacheableObject()
        {
            // Exceptions are logged rather than rethrown, because an unhandled exception on the
            // finalizer thread ends the process.
            try
            {
                InternalDispose(false);
            }
            catch (Exception x)
            {
                Logger.Instance.Error(x);
            }
        }
        #endregion

        #region Dispose Methods

        /// <summary>property to determine if the object has been disposed</summary>
        public bool IsDisposed { get; private set; }
        /// <summary>property to determine if the object is being disposed</summary>
        public bool Disposing { get; private set; }
        /// <summary>Called from either the user API or the finalizer to perform cleanup operations to release resources.</summary>
        protected virtual void Dispose(bool disposing) { }

        internal virtual void InternalVirtDispose(bool disposing) { }

        internal void InternalDispose(bool disposing)
        {
            // The check and the flag are set together under the lock, so only one caller runs
            // cleanup. A second caller returns at once without waiting for the first to finish.
            lock (this)
            {
                if (IsDisposed || Disposing) return;
                Disposing = true;
            }
            try
            {
                m_initResult = InitResult.GetDisposedResult(InitResult);
                InternalVirtDispose(disposing);
                Dispose(disposing);
            }
            finally
            {
                // Runs even when cleanup throws, so the object is still marked disposed and
                // cleanup is never retried.
                lock (this)
                {
                    IsDisposed = true;
                    Disposing = false;
                }
                // Finalization is suppressed only on the explicit path; a finalizer run passes
                // false.
                if (disposing)
                    GC.SuppressFinalize(this);
            }
        }
        #endregion

        /// <summary>Literal clone without Device Configuration loaded.</summary>
        protected internal abstract CacheableObject CloneWithoutData();

        ICatalogObject ICatalogObject.CloneWithoutData()
        {
            return CloneWithoutData();
        }

        internal virtual InitResult BaseInitialize()
        {
            InitResult r;
            try
            {
                lock (this)
                {
                    // A caller arriving during or after initialization gets the current result
                    // instead of waiting for it.
                    if (InitResult.InitAmount != InitializedAmount.Uninitialized) return InitResult;
                    m_initResult = InitResult.GetInProgressResult();
                }

                // The subclass's work runs outside the lock, so it does not block other threads
                // that read state under the lock.
                r = InternalInitialize();
            }
            catch (Exception x)
            {
                r = new InitResult(x.GetAsResult(), Math2.Version0);
                lock (this)
                {
                    m_initResult = r;
                }
                throw;
            }
            lock (this)
            {
                m_initResult = r;
            }
            return r;
        }

        internal abstract InitResult InternalInitialize();
    }
}
