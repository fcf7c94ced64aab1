using System;

namespace TORLELIX.UIFramework.CommonControl
{
    /// <summary>
    ///  The IP Address event args
    /// </summary>
    public class IPAddressEventArgs : EventArgs
    {
        private readonly string ipAddressValue_;
    
        /// <summary>
        ///     Gets the IP address value.
        /// </summary>
        /// <value>
        ///     The  string value for IP address.
        /// </value>
        public string IPAddressValue
        {
            get { return ipAddressValue_; }
        }

        /// <summary>
        /// The value is fixed at construction and exposed read-only. Null is accepted and passed on
        /// unchanged.
        /// </summary>
        public IPAddressEventArgs(string contentValue)
        {
            ipAddressValue_ = contentValue;
        }
    }
}
