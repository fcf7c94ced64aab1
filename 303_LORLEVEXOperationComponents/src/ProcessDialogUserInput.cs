/*
 * Base for dialog view models that report one user decision: ProcessUserInput stores the decision
 * and sets a manual-reset event that waiting code reaches through the explicit
 * ITaskUserInput.Finished property.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Threading;

namespace LORLEVEX.OperationComponents
{
    public abstract class ProcessDialogUserInput : NotifyPropertyChanged, ITaskUserInput, IProcessDialogUserInput
    {
        ManualResetEvent ITaskUserInput.Finished
        {
            get
            {
                return m_resetEvent;
            }
        }

        /// <summary>
        /// Defaults to Cancel, so a waiter released by setting the event directly, as
        /// WorkflowPresentation does for a replaced dialog, reads Cancel.
        /// </summary>
        public UserInput DesiredUserInput { get; private set; } = UserInput.Cancel;
        
        public void ProcessUserInput(UserInput desiredUserInput)
        {
            // The decision is stored before the event is set, so a released waiter reads it; the
            // event stays set, so later waits return at once.
            DesiredUserInput = desiredUserInput;
            m_resetEvent.Set();
        }

        ///////////////////////  Member Variables ////////////////////////////
        private ManualResetEvent m_resetEvent = new ManualResetEvent(false);
    }
}
