namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic to controls a drives.
    /// </summary>
    public abstract class ControlAcquisition
    {
        #region Private Members

        /// <summary>
        /// Port, device access and status object are fixed at construction. The status object
        /// supplies the scaling used for reference and feedback text.
        /// </summary>
        private int m_nPortNumber;
        private DeviceAccess m_DeviceAccess;
        private StatusAcquisition m_statusAcq;

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops controlling the drive.
        /// </summary>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public abstract int StopControl();

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets or gets the reference.
        /// </summary>
        public abstract int Reference { get; set; }

        /// <summary>
        /// Sets or gets the text value of the reference parameter.
        /// </summary>
        public abstract string ReferenceText { get; set;}

        /// <summary>
        /// Sets or gets the logic commands to the drive.
        /// </summary>
        public abstract int LogicCommand { get; set; }

        /// <summary>
        /// Both the logic command and the reference are queued to be written to the drive during the next update.
        /// </summary>
        /// <param name="nLogicCommand">The logic command for the drive.</param>
        /// <param name="nReference">The reference value for the drive.</param>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public abstract int SetLogicCommandAndReference(int nLogicCommand, int nReference);

        /// <summary>
        /// Both the logic command and the reference are queued to be written to the drive during the next update.
        /// </summary>
        /// <param name="nLogicCommand">The logic command for the drive.</param>
        /// <param name="strReference">The text representation of the reference value for the drive.</param>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public abstract int SetLogicCommandAndReference(int nLogicCommand, string strReference);

        /// <summary>
        /// Returns the status of the drive.
        /// </summary>
        public abstract int LogicStatus { get; }


        /// <summary>
        /// Returns the alarm status text for the drive.
        /// </summary>
        public abstract string StatusText { get; }


        /// <summary>
        /// Returns the integer feedback for the drive.
        /// </summary>
        public abstract int Feedback { get; }


        /// <summary>
        /// Returns the text feedback for the drive.
        /// </summary>
        public abstract string FeedbackText { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Gets an instance of the <see cref="ControlAcquisition"/> object.
        /// </summary>
        /// <param name="DA">The DeviceAccess that contains the drive to control.</param>
        /// <param name="portNumber">The port number that the drive is on.</param>
        /// <param name="statusAcq">A status acquisition object to be used for monitoring the drive.</param>
        protected ControlAcquisition(DeviceAccess DA, int portNumber, StatusAcquisition statusAcq)
        {
            m_DeviceAccess = DA;
            m_nPortNumber = portNumber;
            m_statusAcq = statusAcq;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Returns the StatusAcquisition object that was passed in.
        /// </summary>
        protected StatusAcquisition StatusAcq
        {
            get
            {
                return m_statusAcq;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the port number of the drive to be controled.
        /// </summary>
        public int PortNumber
        {
            get {return m_nPortNumber;}
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts driving controling the drive.
        /// </summary>
        /// <param name="DriveControlTimeout">Returns the control reassertion time (in ms) that the drive has been set to.  If this value is less than the originally passed in value then control has been reasserted at a fast rate.  
        /// In that case you should only request reassertion of control at the new, faster rate or less often to prevent bumpless transfers.</param>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public virtual int StartControl(ref int DriveControlTimeout)
        {
            // The base implementation does nothing and reports success, leaving the timeout
            // unchanged. Derived classes override it to take control.
            return 0;
        }

        /// <summary>
        /// Starts driving controling the drive.
        /// </summary>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public int StartControl()
        {
            // Requests a default reassertion time of 5000 ms. The value the drive actually grants
            // is discarded here.
            int nDriveControlTimeout = 5000;
            return StartControl(ref nDriveControlTimeout);
        }

        /// <summary>
        /// Updates the reference and feedback information.
        /// </summary>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public int UpdateReferenceAndFeedbackInfo()
        {
            StructReferenceOrFeedBackInfo structRefenceFeedbackInfo;
            // Refreshes the cached scaling in the shared status object, so every user of that
            // object sees the new values.
            int rtnValue = this.StatusAcq.GetReferenceOrFeedBackInfo(out structRefenceFeedbackInfo);

            // A peripheral's failure is reported as success, because unity scaling has already
            // been applied for it.
            if ((rtnValue == 0) || (this.StatusAcq.IsPeripheral))
                return 0;

            return rtnValue;
        }
        #endregion
    }
}
