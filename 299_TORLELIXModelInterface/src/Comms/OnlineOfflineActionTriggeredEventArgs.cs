using System;

using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// OnlineOfflineActionTriggeredEventArgs provides the event arguments for single action triggered event.
    /// </summary>
    public class OnlineOfflineActionTriggeredEventArgs : EventArgs
    {
        /// <summary>
        /// Current action of the user.
        /// </summary>
        /// <value>The curr action.</value>
        public OnlineOfflineAction Action { get; private set; }

        /// <summary>
        /// Initializes a new instance of the OnlineOfflineActionTriggeredEventArgs class.
        /// </summary>
        /// <param name="currAction">Current user action.</param>
        public OnlineOfflineActionTriggeredEventArgs(OnlineOfflineAction currAction)
        {
            // The action is stored as given. It may be null, and no check is made.
            Action = currAction;
        }

    }
}
