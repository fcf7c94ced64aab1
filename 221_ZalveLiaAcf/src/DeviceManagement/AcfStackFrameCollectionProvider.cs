using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Represents an element that contains a collection of stack frames
    /// </summary>
    public class AcfStackFrameCollectionProvider : AcfServiceProviderElement, IAcfStackFrameCollectionProvider
    {
        /// <summary>
        /// Specifies the collection of stack frames attached to this element.
        /// </summary>
        private IAcfCollection<IAcfStackFrame> stackFrames;

        /// <summary>
        /// Initializes the stack frames.
        /// </summary>
        /// <returns>A reference to the stack frames that were initialized.</returns>
        private IAcfCollection<IAcfStackFrame> InitializeStackFrames()
        {
            // A null result is not remembered, so creation is tried again on the next read.
            stackFrames = CreateStackFramesCore();

            return stackFrames;
        }

        #region IAcfStackFrameCollectionProvider Members

        /// <summary>
        /// When overridden, creates and initialize the observable collection of <see ref="IAcfStackFrame">stack frames</see>.
        /// </summary>
        /// <returns>A reference to the observable collection of <see ref="IAcfStackFrame">stack frames</see>.</returns>
        protected virtual IAcfCollection<IAcfStackFrame> CreateStackFramesCore()
        {
            // The base class returns null; subclasses supply the collection.
            return null;
        }

        /// <summary>
        /// Gets the collection of stack frames attached to this element.
        /// </summary>
        public IAcfCollection<IAcfStackFrame> StackFrames
        {
            get
            {
                lock (SyncRoot)
                {
                    // The lock makes the check and the creation atomic, so two threads cannot each
                    // create a collection.
                    return stackFrames ?? InitializeStackFrames();
                }
            }
        }

        #endregion IAcfStackFrameCollectionProvider Members
    }
}
