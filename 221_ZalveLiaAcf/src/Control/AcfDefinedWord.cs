using ZalveLia.Acf.Core.Authoring;
using System;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Defines the base class for all user defined word.
    /// </summary>
    public abstract class AcfDefinedWord : AcfSymbolicElement, IAcfDefinedWord
    {
        /// <summary>
        /// Abstract base; a derived class stores the equivalent text by overriding the Core
        /// accessors.
        /// </summary>
        protected AcfDefinedWord()
        {
        }

        /// <summary>
        /// Retrieves a <see cref="String"/> that defines the equivalent of the user word.
        /// </summary>
        /// <returns>the equivalent Defined Word</returns>
        protected virtual String GetEquivalentCore()
        {
            // By default a defined word has an empty equivalent, not null.
            return String.Empty;
        }
        /// <summary>
        /// Stores a <see cref="String"/> that defines the equivalent of the user word.
        /// </summary>
        /// <param name="equivalent">the new Defined Word equivalent</param>
        protected virtual void SetEquivalentCore(String equivalent)
        {
        }

        /// <summary>
        /// Gets or sets a <see cref="String"/> that defines the equivalent of the user word.
        /// </summary>
        public String Equivalent
        {
            get
            {
                // Both accessors run the Core methods under SyncRoot, so overrides are called
                // while the element lock is held.
                lock (SyncRoot)
                {
                    return GetEquivalentCore();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetEquivalentCore(value);
                }
            }
        }
    }
}
