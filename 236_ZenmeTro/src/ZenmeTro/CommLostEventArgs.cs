using System;

namespace ZenmeTro
{
    /// <summary>
    /// Event arguements for the <see cref="DeviceAccess.CommLost"/>
    /// </summary>
    public class CommLostEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor; there are no setters.
        /// </summary>
        private int m_PortNumber;
        private CommLostTypes m_CommLostType;

        /// <summary>
        /// The port number that was lost.
        /// </summary>
        public int PortNumber
        {
            get{return m_PortNumber;}
        }

        /// <summary>
        /// The <see cref="CommLostTypes"/> contains values that indicate the reason for communication loss.
        /// </summary>
        public CommLostTypes CommLossType
        { 
            get { return m_CommLostType; } 
        }

        /// <summary>
        /// Gets an instance of the <see cref="CommLostEventArgs"/> object.
        /// </summary>
        public CommLostEventArgs(int port, CommLostTypes commLossType)
        {
            // Values are stored as given.
            m_PortNumber = port;
            m_CommLostType = commLossType;
        }
    }   
}
