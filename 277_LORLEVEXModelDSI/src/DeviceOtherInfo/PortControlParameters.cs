namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using LORLEVEX.Model.DSI.Parameters;

    /// <summary>
    /// A control parameters.
    /// </summary>
    public class PortControlParameters
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PortControlParameters"/> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="status">The status.</param>
        /// <param name="feedback">The feedback.</param>
        public PortControlParameters(IDsiParameterItem command, IDsiParameterItem reference, IDsiParameterItem status, IDsiParameterItem feedback)
        {
            // The constructor takes the items as given. It does not check for null.
            this.Command = command;
            this.Reference = reference;
            this.Status = status;
            this.Feedback = feedback;
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        public IDsiParameterItem Command { get; private set; }

        /// <summary>
        /// Gets the reference.
        /// </summary>
        public IDsiParameterItem Reference { get; private set; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        public IDsiParameterItem Status { get; private set; }

        /// <summary>
        /// Gets the feedback.
        /// </summary>
        public IDsiParameterItem Feedback { get; private set; }
    }
}
