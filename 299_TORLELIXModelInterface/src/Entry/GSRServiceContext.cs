using TORLELIX.Main;
using TORLELIX.ModelInterface.CIP;

namespace TORLELIX.ModelInterface.Entry
{
    /// <summary>
    /// Context help to share service key in adapter interface collection
    /// </summary>
    public class GSRServiceContext
    {
        #region Public Constant
        /// <summary>
        /// Major: Do not use NetworkBrowserManager
        /// </summary>
        public const int Major_NetworkBrowser_NotUse = -1;

        /// <summary>
        /// Major: Default installation
        /// </summary>
        public const int Major_Default = 0;
        #endregion

        #region Instance Members
        /// <summary>
        /// Initializes a new instance of the GSRServiceContext class.
        /// </summary>
        public GSRServiceContext()
        {
            // A new context starts with the Offline service type. ServiceMajor defaults to 0,
            // which is Major_Default.
            this.Type = CommunicationServiceType.Offline;
        }

        /// <summary>
        /// Gets or sets for major version of adapter interface
        /// </summary>
        /// <value>The service major.</value>
        public int ServiceMajor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the service key for connection service
        /// </summary>
        /// <value>The key.</value>
        public CommunicationServiceType Type
        {
            get;
            set;
        }
        #endregion
    }
}
