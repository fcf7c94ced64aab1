using System;

namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// Online change event arguments.
    /// </summary>
    public sealed class OnlineChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Get the device online yes or no
        /// </summary>
        public bool IsOnline { get; private set; }

        /// <summary>
        /// The user action that led to the online change. It is set only by the public constructor.
        /// </summary>
        public UserAction CurrAction { get; private set; }

        /// <summary>
        /// Initializes a new instance of the OnlineChangeEventArgs class.
        /// </summary>
        private OnlineChangeEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OnlineChangeEventArgs class.
        /// </summary>
        /// <param name="isOnline">If set to <c>true</c> is online.</param>
        public OnlineChangeEventArgs(bool isOnline, UserAction currAction)
        {
            // The private parameterless constructor prevents creating an instance without these
            // values.
            IsOnline = isOnline;
            CurrAction = currAction;
        }
    }
}
