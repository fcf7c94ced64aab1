namespace TELVEVIO.Protocol.CIP {
    /// <summary>
    /// Base class for various CIP object definitions
    /// </summary>
    public class BaseCIPObject
    {
        /// <summary>
        /// Holds no state of its own; a derived object cannot send anything until TransportDriver
        /// has been set.
        /// </summary>
        public BaseCIPObject()
        { 
        }

        /// <summary>
        /// Transport to use for sending/receiving messages
        /// </summary>
        public ICIPTransport TransportDriver { get; set; }
    }
}
