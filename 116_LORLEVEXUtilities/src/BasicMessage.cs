/*
 * Base for a message that waits for the user to pick a button. It holds the offered buttons, a
 * caller-defined token and the chosen response. Setting Response signals the Finished handle, so a
 * thread can wait on Finished and then read the choice; until then Response reads Cancel.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace LORLEVEX.Utilities
{
    public abstract class BasicMessage : ITaskUserInput
    {
        public object UserToken { get; set; }

        public List<MessageInputButtonData> Buttons { get; private set; }

        private MessageInputButtons m_response = MessageInputButtons.Cancel;
        public MessageInputButtons Response
        {
            [DebuggerStepThrough]
            get { return m_response; }
            set
            {
                m_response = value;
                // The value is stored before signalling, so a thread released from Finished reads
                // the new response.
                m_resetEvent.Set();
            }
        }

        private ManualResetEvent m_resetEvent = new ManualResetEvent(false);
        public ManualResetEvent Finished
        {
            [DebuggerStepThrough]
            get { return m_resetEvent; }
        }

        public BasicMessage()
        {
            Buttons = MessageInputButtonData.GetRetryIgnoreCancel();
        }
        public BasicMessage(IEnumerable<MessageInputButtonData> buttons)
        {
            // Copies the sequence, so later changes to the caller's collection do not reach
            // Buttons.
            Buttons = new List<MessageInputButtonData>(buttons);
        }
    }
}
