namespace LORLEVEX.Comm.EtherNetIP
{
    using System;
    using LORLEVEX.Utilities.Message;

    /// <summary>
    /// Class for message handler
    /// </summary>
    internal class MessageHandler
    {
        /// <summary>
        /// Gets or sets the online response message
        /// </summary>
        public OnlineResponseMessage Message
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action of handler
        /// </summary>
        public Action<OnlineResponseMessage> Handler
        {
            // Called with Message once the reply or error is known.
            get;
            set;
        }
    }
}
