using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// A read-only collection of <see cref="StatusFeedback"/> showing
    /// feedback from each node
    /// </summary>
    public class NodeStatusFeedback : ReadOnlyCollection<StatusFeedback> 
    {
        /// <summary>
        /// Constructor to create the status and feedback set.
        /// </summary>
        /// <param name="dataSet">Status and feedback objects</param>
        public NodeStatusFeedback(IEnumerable<StatusFeedback> dataSet)
            : base(GetStatusFeedback(dataSet))
        {
        }

        /// <summary>
        /// This function returns status and feedback objects for this node.
        /// </summary>
        /// <param name="dataSet">Status and feedback objects to limit</param>
        /// <returns>List of five status and feedback objects</returns>
        private static List<StatusFeedback> GetStatusFeedback(IEnumerable<StatusFeedback> dataSet)
        {
            Guard.ArgumentNotNull(dataSet, "dataSet");

            List<StatusFeedback> newData = new List<StatusFeedback>(dataSet);
            // More than five entries is an error; fewer are padded with default entries.
            if (newData.Count > 5)
            {
                throw new ArgumentOutOfRangeException("dataSet");
            }

            // Padding makes the collection always hold exactly five entries, so callers can index
            // 0 to 4.
            while (newData.Count < 5)
            {
                // A padded entry holds the default status and a feedback of 0.
                newData.Add(new StatusFeedback());
            }

            return newData;
        }
    }

    /// <summary>
    /// A struct with:
    /// 1. DSI Common status flags.  See <see cref="DsiCommonStatuses"/>
    /// 2.  Feedback, a 16-bit unsigned number.
    /// </summary>
    public struct StatusFeedback
    {
        /// <summary>
        /// Member data for <see cref="Status"/>.
        /// </summary>
        private DsiCommonStatuses m_status;

        /// <summary>
        /// Member data for <see cref="Feedback"/>.
        /// </summary>
        private ushort m_feedback;

        /// <summary>
        /// Gets or sets the common status for this port.
        /// </summary>
        public DsiCommonStatuses Status
        {
            get { return this.m_status; }
            set { this.m_status = value; }
        }

        /// <summary>
        /// Gets or sets the feedback for this port.
        /// </summary>
        public ushort Feedback
        {
            get { return this.m_feedback; }
            set { this.m_feedback = value; }
        }

        /// <summary>
        /// Constructor, filling in all values
        /// </summary>
        /// <param name="status">Common bit status.</param>
        /// <param name="feedback">Feedback Value.</param>
        public StatusFeedback(DsiCommonStatuses status, ushort feedback)
        {
            this.m_status = status;
            this.m_feedback = feedback;
        }
    }
}
