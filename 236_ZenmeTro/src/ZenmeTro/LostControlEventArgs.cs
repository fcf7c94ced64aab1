namespace ZenmeTro
{
    /// <summary>
    /// Event args for the lost control event. 
    /// </summary>
    public class LostControlEventArgs
    {
        /// <summary>
        /// Unlike the other argument classes here, this one does not derive from EventArgs.
        /// </summary>
        private int m_PortNumber;
        private string m_ExtraInformation;

        /// <summary>
        /// Returns the port number of the ControlAcquisition object that has lost control of a drive.
        /// </summary>
        public int PortNumber
        {
            get
            {
                return m_PortNumber;
            }
        }

        /// <summary>
        /// Returns information about the acquisition and why it lost control of the drive.
        /// </summary>
        public string ExtraInformation
        {
            get
            {
                return m_ExtraInformation;
            }
        }

        /// <summary>
        /// Gets an instance of the <see cref="LostControlEventArgs"/> object.
        /// </summary>
        public LostControlEventArgs(int nPortNumber, string strExtraInfo)
        {
            // Both values are stored as given; the text may be null.
            m_PortNumber = nPortNumber;
            m_ExtraInformation = strExtraInfo;
        }
    }
}
