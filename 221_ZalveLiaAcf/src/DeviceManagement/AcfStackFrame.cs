using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Provides common functionality to specialized AcfStackFrame
    /// </summary>
    public class AcfStackFrame : AcfServiceProviderElement, IAcfStackFrame
    {
        /// <summary>
        /// Gets a pou.
        /// </summary>
        /// <returns>The pou related to this stack frame.</returns>
        protected virtual IAcfPou GetPouCore()
        {
            return null;
        }

        /// <summary>
        /// Gets the offset inside the pou.
        /// </summary>
        /// <returns>An offset inside the pou.</returns>
        protected virtual int GetOffsetCore()
        {
            // The default offset is 0 when a subclass gives no position.
            return 0;
        }

        #region IAcfStackFrameMembers
        /// <summary>
        /// Gets a pou.
        /// </summary>
        public IAcfPou Pou
        {
            get
            {
                // The virtual getter runs under SyncRoot, so overrides must not block on other
                // threads that use that lock.
                lock (SyncRoot)
                {
                    return GetPouCore();
                }

            }
        }

        /// <summary>
        /// Gets the offset inside the pou.
        /// </summary>
        public int Offset
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetOffsetCore();
                }
            }
        }
        #endregion

        #region IAcfArgumentCollectionProvider Members

        /// <summary>
        /// Specifies the arguments attached to this stack frame
        /// </summary>
        private IAcfCollection<IAcfArgument> arguments;

        /// <summary>
        /// Initializes the arguments in a thread-safe manner
        /// </summary>
        /// <returns>A reference to the arguments that were initialized</returns>
        private IAcfCollection<IAcfArgument> InitializeArguments()
        {
            // A null result is not cached, so Arguments retries creation on each read until an
            // override returns a collection.
            arguments = CreateArgumentsCore();

            return arguments;
        }

        /// <summary>
        /// When overridden, creates and initializes the AcfCollection used to store the collection of arguments in a thread-safe manner
        /// </summary>
        /// <returns>A reference to the AcfCollection for the arguments</returns>
        protected virtual IAcfCollection<IAcfArgument> CreateArgumentsCore()
        {
            // Without an override there is no argument collection.
            return null;
        }

        /// <summary>
        /// Gets the arguments immediately contained in this element
        /// </summary>
        public IAcfCollection<IAcfArgument> Arguments
        {
            get
            {
                lock (SyncRoot)
                {
                    // Taking SyncRoot here makes CreateArgumentsCore run at most once per
                    // successful creation, unlike the unlocked connection collections.
                    return arguments ?? InitializeArguments();
                }
            }
        }

        #endregion IAcfArgumentCollectionProvider Members
    }
}
