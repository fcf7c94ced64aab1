namespace JALROTIX.PVcFileTransferLibrary
{
   /// <summary>
   /// The PVc application information.
   /// </summary>
   public class PVcApplicationInfo
    {
        /// <summary>
        /// Gets or sets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        public string ApplicationName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public int Status
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PVcApplicationInfo" /> class.
        /// </summary>
        public PVcApplicationInfo()
        {
            // Defaults to an empty name rather than null, so callers can read ApplicationName
            // without a null check; Status starts at 0.
            ApplicationName = string.Empty;
            Status = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PVcApplicationInfo"/> class.
        /// </summary>
        /// <param name="appName">Name of the application.</param>
        /// <param name="appStatus">The application status.</param>
        public PVcApplicationInfo(string appName, int appStatus)
        {
            // Stores both values as passed; a null appName is kept as null.
            ApplicationName = appName;
            Status = appStatus;
        }
    }
}
