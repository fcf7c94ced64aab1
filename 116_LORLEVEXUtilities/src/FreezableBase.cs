using System;
using System.Threading;

namespace LORLEVEX.Utilities {
    /// <summary>
    /// Base class for implementing the IFreezable interface.
    /// </summary>
    public abstract class FreezableBase : IFreezable {

        /// <summary>
        /// Gets a value indicating if the object is frozen.
        /// </summary>
        public bool IsFrozen { get { return m_isFrozen == FrozenVal; } }

        /// <summary>
        /// Holds WritableVal or FrozenVal; it is an int rather than a bool so Interlocked.Exchange
        /// can swap it atomically.
        /// </summary>
        private int m_isFrozen;
        private const int WritableVal = 0;
        private const int FrozenVal = 1;

        /// <summary>
        /// Freezes the instance so it can not have its properties modified
        /// </summary>
        public void Freeze() {
            // The exchange returns the previous value, so when several threads freeze at once only
            // the one that saw WritableVal runs OnFrozen, and a repeated Freeze does nothing.
            if (Interlocked.Exchange(ref m_isFrozen, FrozenVal) == WritableVal) {
                OnFrozen();
            }
        }

        /// <summary>
        /// This function is run when the object is frozen
        /// </summary>
        protected virtual void OnFrozen() { }

        /// <summary>
        /// Creates a copy of the object that is unfrozen
        /// </summary>
        public abstract IFreezable CloneUnfrozen();

        /// <summary>
        /// Throws a InvalidOperationException if the object is frozen
        /// </summary>
        protected void FailIfImmutable() {
            // This is a plain read with no barrier, so a thread racing Freeze may still pass the
            // check once before the flag becomes visible to it.
            if (m_isFrozen == FrozenVal) {
                throw new InvalidOperationException("Cannot modify class after freezing it");
            }
        }
    }
}
