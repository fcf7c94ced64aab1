using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Represent an abstraction that can be used to manipulate a task stack frame
    /// </summary>
    public class AcfTaskStackFrame : AcfStackFrame, IAcfTaskStackFrame
    {


        /// <summary>
        /// When overridden, provides an implementation for the <see cref="Task"/> property.
        /// </summary>
        /// <returns> a task</returns> 
        protected virtual IAcfTask GetTaskCore()
        {
            // Without an override, Task is null.
            return null;
        }

        #region IAcfTaskStackFrame members
        /// <summary>
        /// Returns the task.
        /// </summary>
        public IAcfTask Task
        {
            get
            {
                lock (SyncRoot)
                {
                    // The override runs while SyncRoot is held.
                    return GetTaskCore();
                }
            }
        }

        #endregion
    }
}
