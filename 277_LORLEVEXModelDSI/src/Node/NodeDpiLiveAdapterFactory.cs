namespace LORLEVEX.Model.DSI.Node
{
    using System;
    using LORLEVEX;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Custom DPI adapter factory
    /// </summary>
    public class NodeDpiLiveAdapterFactory : INodeDpiLiveAdapterFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeDpiLiveAdapterFactory"/> class.
        /// </summary>
        public NodeDpiLiveAdapterFactory()
        {
        }

        /// <summary>
        /// Gets the port management read adapter.
        /// </summary>
        /// <param name="portManagement">The port management.</param>
        /// <returns>Reader.</returns>
        public IReadable GetPortManagementRead(IDsiPortManagement portManagement)
        {
            // Each adapter takes the connection of the given object's manager at creation time.
            return new PortManagementDpiReadSource(portManagement, portManagement.Manager.Connection);
        }

        /// <summary>
        /// Gets the status feedback read adapter.
        /// </summary>
        /// <param name="statusFeedback">The status feedback.</param>
        /// <returns>Reader.</returns>
        public IReadable GetStatusFeedbackRead(IDsiStatusFeedback statusFeedback)
        {
            // Status feedback is read through a PCCC adapter rather than a DPI source.
            return new StatusFeedbackPcccAdapter(statusFeedback, statusFeedback.Manager.Connection);
        }

        /// <summary>
        /// Gets the control adapter.
        /// </summary>
        /// <param name="control">The control to get this for.</param>
        /// <returns>An adapter for the control.</returns>
        public IWritable<TimeSpan> GetControlAdapter(IStdDriveControl control)
        {
            return new ControlTimeoutPcccAdapter(
                control, control.Manager.Connection);
        }

        /// <summary>
        /// Builds a PCCC writer for command references over the owner's manager connection.
        /// </summary>
        public IWritable<NodeCommandReference> GetCommandReferenceWriter(IDsiCommandReferenceValue owner)
        {
            return new CommandReferencePcccAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Create a generic PCCC adapter.
        /// </summary>
        /// <param name="owner">The owner of the generic.</param>
        /// <returns>The generic object.</returns>
        public ISendDpiGenericAdapter GetSendGenericAdapter(IDsiNode owner)
        {
            return new DpiSendGenericAdapter(owner);
        }
    }
}
