using System;

namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// State changed event arguments.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the current online device state.
        /// </summary>
        /// <value>The state of the current.</value>
        public OnlineDeviceState CurrentState { get; private set; }

        /// <summary>
        /// Initializes a new instance of the StateChangedEventArgs class.
        /// </summary>
        /// <param name="state">Online state.</param>
        public StateChangedEventArgs(OnlineDeviceState state)
        {
            // The state is passed by reference, not copied, so handlers see the same snapshot
            // object.
            CurrentState = state;
        }
    }
}
