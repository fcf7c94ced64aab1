using System;

namespace ZenmeTro
{
    /// <summary>
    /// Event arguements for the ControlAcquisition.StatusFeedbackChanged.
    /// </summary>
    public class StatusFeedbackEventArgs : EventArgs
    {
        /// <summary>
        /// A snapshot taken when the event is raised; the values are not refreshed later.
        /// </summary>
        private int m_PortNumber;
        private int m_DriveLogicStatus;
        private string m_DriveLogicStatusText;
        private int m_nDriveFeedback;
        private string m_DriveFeedbackText;

        /// <summary>
        /// Returns the port number of the controled drive.
        /// </summary>
        public int PortNumber
        {
            get{return m_PortNumber;}
        }

        /// <summary>
        /// Returns the logic status of the drive.
        /// </summary>
        public int DriveLogicStatus
        {
            get { return m_DriveLogicStatus; }
        }

        /// <summary>
        /// Returns the logic status text of the drive.
        /// </summary>
        public string DriveLogicStatusText
        {
            get { return m_DriveLogicStatusText; }
        }

        /// <summary>
        /// Returns the feedback of the drive.
        /// </summary>
        public int DriveFeedback
        {
            get { return m_nDriveFeedback; }
        }

        /// <summary>
        /// Returns the feedback of the drive.
        /// </summary>
        public string DriveFeedbackText
        {
            get { return m_DriveFeedbackText; }
        }

        /// <summary>
        /// Gets an instance of the <see cref="StatusFeedbackEventArgs"/> object.
        /// </summary>
        public StatusFeedbackEventArgs(int port, int status, string statusText, int nFeedback, string feedbackText)
        {
            // Values are stored as given; the text fields may be null.
            m_PortNumber = port;
            m_DriveLogicStatus = status;
            m_DriveLogicStatusText = statusText;
            m_nDriveFeedback = nFeedback;
            m_DriveFeedbackText = feedbackText;
        }
    }
}
