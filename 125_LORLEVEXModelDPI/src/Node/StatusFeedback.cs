/*
 * Holds a 32-bit status word together with a feedback value that can be read or written either as
 * an unsigned integer or as a float. Both views go through the single m_feedback field, so
 * Feedback and FeedbackF are two accessors of one stored value. The constructor chosen only
 * decides which view is written first.
 */
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;


namespace LORLEVEX.Model.DPI.Node
{
    /// <summary>
    /// Status/Feedback Pair
    /// </summary>
    public struct StatusFeedback
    {
        private uint m_status;
        private Int32Float m_feedback;

        /// <summary>
        /// Status
        /// </summary>
        public uint Status
        {
            [DebuggerStepThrough]
            get { return m_status; }

            [DebuggerStepThrough]
            set { m_status = value; }
        }

        /// <summary>
        /// Feedback
        /// </summary>
        public uint Feedback
        {
            [DebuggerStepThrough]
            get { return m_feedback.UInt32; }

            [DebuggerStepThrough]
            set { m_feedback.UInt32 = value; }
        }

        /// <summary>
        /// Feedback as a Float
        /// </summary>
        public float FeedbackF
        {
            [DebuggerStepThrough]
            get { return m_feedback.Float; }

            [DebuggerStepThrough]
            set { m_feedback.Float = value; }
        }

        /// <summary>
        /// Initialize new StatusFeedback instance.
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="feedback">Feedback.</param>
        public StatusFeedback(uint status, uint feedback)
        {
            // Sets the feedback through its UInt32 view; the float constructor below differs only
            // in writing the Float view instead.
            m_status = status;
            m_feedback = new Int32Float()
            {
                UInt32 = feedback
            };
        }

        /// <summary>
        /// Initialize new StatusFeedback instance.
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="feedback">Feedback.</param>
        public StatusFeedback(uint status, float feedback)
        {
            m_status = status;
            m_feedback = new Int32Float()
            {
                Float = feedback
            };
        }

        public override string ToString()
        {
            // Prints the feedback through its unsigned integer view, so a value stored with the
            // float constructor still shows as an integer, followed by the status in hex.
            return Feedback.ToString() + " - " + Math2.ToHexString(Status);
        }
    }
}
