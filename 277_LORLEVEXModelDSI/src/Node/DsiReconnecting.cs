namespace LORLEVEX.Model.DSI.Node
{
    using System;
    using LORLEVEX;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.Utilities;

    /// <summary>
    /// The argument for any DsiReconnecting events.
    /// </summary>
    public class DsiReconnecting : EventArgs
    {
        /// <summary>
        /// Member data for <see cref="Type"/>.
        /// </summary>
        private DsiReconnectType m_type;

        /// <summary>
        /// Member data for <see cref="Handled"/>.
        /// </summary>
        private bool m_handled;

        /// <summary>
        /// Create an instance of <see cref="DsiReconnecting"/> when the
        /// node is exactly the same as the node that was reconnected.
        /// </summary>
        /// <param name="node">
        /// The node that was elected by the reconnecting module to 
        /// be used.
        /// </param>
        internal DsiReconnecting(IDsiNode node)
        {
            this.Node = node;
            // The single-argument form always means an exact match, so no result text is set.
            this.m_type = DsiReconnectType.ExactMatch;
            this.m_handled = false;
        }

        /// <summary>
        /// Create an instance of <see cref="DsiReconnecting"/> when the
        /// node is sufficiently different from the node currently in the 
        /// network path that the user may request a different node.
        /// </summary>
        /// <param name="node">
        /// The node the module has elected to use.
        /// </param>
        /// <param name="differenceText">
        /// The result describing what <see cref="DsiDeltaIdentificationSign"/> 
        /// flags are set for this node.
        /// </param>
        /// <param name="type">Which type of user dialog to display.</param>
        internal DsiReconnecting(IDsiNode node, Result differenceText, DsiReconnectType type)
        {
            this.Node = node;
            this.m_type = type;
            this.ResultText = differenceText;
            // Handled starts false; it is internal, so only this library can mark the event as
            // handled.
            this.m_handled = false;
        }

        /// <summary>
        /// Gets the type of user dialog to display.
        /// </summary>
        public DsiReconnectType Type
        {
            get { return this.m_type; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the reconnect should be cancelled.
        /// </summary>
        public bool Cancel
        {
            // Cancel defaults to false, so a handler must set it to stop the reconnect.
            get;
            set;
        }

        /// <summary>
        /// Gets a result text describing the <see cref="DsiDeltaIdentificationSign"/>
        /// of the node.
        /// </summary>
        public Result ResultText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Node.
        /// </summary>
        public IDsiNode Node
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node has been handled.
        /// </summary>
        internal bool Handled
        {
            get
            {
                return this.m_handled;
            }

            set
            {
                this.m_handled = value;
            }
        }
    }
}
