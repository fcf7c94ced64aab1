namespace ZalveLia.GaltaBex.Globalization
{
    using System.Diagnostics;
    /// <summary>
    ///   Device Management
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class DeviceManagement
    {       
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        ///   Device Management
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DeviceManagement()
        {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    var temp = new global::System.Resources.ResourceManager("ZalveLia.GaltaBex.Globalization.DeviceManagement", typeof(DeviceManagement).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   application is running
        /// </summary>
        public static string ApplicationRunning
        {
            get
            {
                return ResourceManager.GetString("ApplicationRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The installed firmware is different from what ZalveLia was expecting
        /// </summary>
        public static string AppMismatch
        {
            get
            {
                return ResourceManager.GetString("AppMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Break
        /// </summary>
        public static string Break
        {
            get
            {
                return ResourceManager.GetString("Break", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Solution is not built. Do you want to build now?
        /// </summary>
        public static string BuildAsk
        {
            get
            {
                return ResourceManager.GetString("BuildAsk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Build encountered errors
        /// </summary>
        public static string BuildErrors
        {
            get
            {
                return ResourceManager.GetString("BuildErrors", resourceCulture);
            }
        }

        /// <summary>
        ///   Command Cancelled, Clean support is a work in progress
        /// </summary>
        public static string BuildSlnCancelled
        {
            get
            {
                return ResourceManager.GetString("BuildSlnCancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   Command Cancelled, Clean support is a work in progress
        /// </summary>
        public static string CleanSlnCancelled
        {
            get
            {
                return ResourceManager.GetString("CleanSlnCancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   Communication problem occurred during periodic selected task refresh
        /// </summary>
        public static string CommunicationProblemOccurredDuringPeriodicInfoRefresh
        {
            get
            {
                return ResourceManager.GetString("CommunicationProblemOccurredDuringPeriodicInfoRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   compilation CRC
        /// </summary>
        public static string CompilationCrc
        {
            get
            {
                return ResourceManager.GetString("CompilationCrc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Communication problem occurred during the connection process. Please check your connection settings and try again
        /// </summary>
        public static string ConnectionError
        {
            get
            {
                return ResourceManager.GetString("ConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Installed software does not match ZalveLia version
        /// </summary>
        public static string CrcMismatchError
        {
            get
            {
                return ResourceManager.GetString("CrcMismatchError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Debug
        /// </summary>
        public static string Debug
        {
            get
            {
                return ResourceManager.GetString("Debug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Debug canceled
        /// </summary>
        public static string DebugCancelled
        {
            get
            {
                return ResourceManager.GetString("DebugCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   debug
        /// </summary>
        public static string DebugSessionDescription
        {
            get
            {
                return ResourceManager.GetString("DebugSessionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Download
        /// </summary>
        public static string Download
        {
            get
            {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }

        /// <summary>
        ///   Target contains another application. The download may overwrite existing application. Even it asks you this confirmation message, ZalveLia supports online change feature on compatible targets. Do you really want to continue?
        /// </summary>
        public static string Download_Query
        {
            get
            {
                return ResourceManager.GetString("Download_Query", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Download canceled
        /// </summary>
        public static string DownloadCancelled
        {
            get
            {
                return ResourceManager.GetString("DownloadCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Download failed
        /// </summary>
        public static string DownloadFailed
        {
            get
            {
                return ResourceManager.GetString("DownloadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Download is not allowed
        /// </summary>
        public static string DownloadForbidden
        {
            get
            {
                return ResourceManager.GetString("DownloadForbidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Target application is running
        /// </summary>
        public static string DownloadForbiddenApplicationRunning
        {
            get
            {
                return ResourceManager.GetString("DownloadForbiddenApplicationRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   download
        /// </summary>
        public static string DownloadSessionDescription
        {
            get
            {
                return ResourceManager.GetString("DownloadSessionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Download skipped because target is running
        /// </summary>
        public static string DownloadSkippedByUserApplicationRunning
        {
            get
            {
                return ResourceManager.GetString("DownloadSkippedByUserApplicationRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   downloading
        /// </summary>
        public static string DownloadStarted
        {
            get
            {
                return ResourceManager.GetString("DownloadStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   download successful
        /// </summary>
        public static string DownloadSuccessful
        {
            get
            {
                return ResourceManager.GetString("DownloadSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   application
        /// </summary>
        public static string DownloadTypeApplication
        {
            get
            {
                return ResourceManager.GetString("DownloadTypeApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   project description
        /// </summary>
        public static string DownloadTypeDescription
        {
            get
            {
                return ResourceManager.GetString("DownloadTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   symbolic file
        /// </summary>
        public static string DownloadTypeSymbols
        {
            get
            {
                return ResourceManager.GetString("DownloadTypeSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error
        /// </summary>
        public static string Error
        {
            get
            {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   max application name size: {0}
        /// </summary>
        public static string ExpectedMaxDownloadApplicationNameSize
        {
            get
            {
                return ResourceManager.GetString("ExpectedMaxDownloadApplicationNameSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   max file size: {0}
        /// </summary>
        public static string ExpectedMaxDownloadSize
        {
            get
            {
                return ResourceManager.GetString("ExpectedMaxDownloadSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Expression parser error
        /// </summary>
        public static string ExpressionParserError
        {
            get
            {
                return ResourceManager.GetString("ExpressionParserError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   failure
        /// </summary>
        public static string Failed
        {
            get
            {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   for resource {0}
        /// </summary>
        public static string ForResource
        {
            get
            {
                return ResourceManager.GetString("ForResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   idle
        /// </summary>
        public static string Idle
        {
            get
            {
                return ResourceManager.GetString("Idle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Information gathering
        /// </summary>
        public static string InfoSessionDescription
        {
            get
            {
                return ResourceManager.GetString("InfoSessionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   I/O Message is either read or write locked
        /// </summary>
        public static string IOMessageLockError
        {
            get
            {
                return ResourceManager.GetString("IOMessageLockError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error with the TCP/IP connection settings
        /// </summary>
        public static string IpError
        {
            get
            {
                return ResourceManager.GetString("IpError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cannot read {0} because that symbol name string is malformed (it should end with a colon and an integer to indicate array element)
        /// </summary>
        public static string MalformedVariableNameForArrayElement
        {
            get
            {
                return ResourceManager.GetString("MalformedVariableNameForArrayElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Build file was not found: 
        /// </summary>
        public static string MissingDownloadFileError
        {
            get
            {
                return ResourceManager.GetString("MissingDownloadFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Monitoring
        /// </summary>
        public static string MonitoringSessionDescription
        {
            get
            {
                return ResourceManager.GetString("MonitoringSessionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   subscription{0}
        /// </summary>
        public static string MonitoringSubscriptionDescription
        {
            get
            {
                return ResourceManager.GetString("MonitoringSubscriptionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   monitoring request was not expected
        /// </summary>
        public static string MonitoringSubscriptionExpected
        {
            get
            {
                return ResourceManager.GetString("MonitoringSubscriptionExpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The Solution has multiple startup projects configured. Winpac PC Based simulation does not support this configuration
        /// </summary>
        public static string MultipleStartupProjectsSimulationError
        {
            get
            {
                return ResourceManager.GetString("MultipleStartupProjectsSimulationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   offline
        /// </summary>
        public static string Offline
        {
            get
            {
                return ResourceManager.GetString("Offline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Target did not return a connection status. Offline state is assumed.
        /// </summary>
        public static string OfflineString
        {
            get
            {
                return ResourceManager.GetString("OfflineString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Online change
        /// </summary>
        public static string OnlineChange
        {
            get
            {
                return ResourceManager.GetString("OnlineChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   online change preparation
        /// </summary>
        public static string OnlineChangeStarted
        {
            get
            {
                return ResourceManager.GetString("OnlineChangeStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   online change preparation successful
        /// </summary>
        public static string OnlineChangeSuccessful
        {
            get
            {
                return ResourceManager.GetString("OnlineChangeSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   online
        /// </summary>
        public static string OnlineSessionDescription
        {
            get
            {
                return ResourceManager.GetString("OnlineSessionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   online session
        /// </summary>
        public static string OnlineSessionManagerDescription
        {
            get
            {
                return ResourceManager.GetString("OnlineSessionManagerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   stopping
        /// </summary>
        public static string OnlineSessionStopped
        {
            get
            {
                return ResourceManager.GetString("OnlineSessionStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error with the RS232 connection settings
        /// </summary>
        public static string PortError
        {
            get
            {
                return ResourceManager.GetString("PortError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Project
        /// </summary>
        public static string Project
        {
            get
            {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Community error - project not built
        /// </summary>
        public static string ProjectNotBuiltError
        {
            get
            {
                return ResourceManager.GetString("ProjectNotBuiltError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Command Cancelled, Clean support is a work in progress
        /// </summary>
        public static string RebuildSlnCancelled
        {
            get
            {
                return ResourceManager.GetString("RebuildSlnCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Running
        /// </summary>
        public static string Run
        {
            get
            {
                return ResourceManager.GetString("Run", resourceCulture);
            }
        }
        
        /// <summary>
        ///   running CRC
        /// </summary>
        public static string RunningCrc
        {
            get
            {
                return ResourceManager.GetString("RunningCrc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Target is busy with another user
        /// </summary>
        public static string SessionBusy
        {
            get
            {
                return ResourceManager.GetString("SessionBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Target is offline. Start the target before performing the online action.
        /// </summary>
        public static string SessionOffline
        {
            get
            {
                return ResourceManager.GetString("SessionOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unable to locate the simulation target. Please download the latest WinPac firmware into the selected simulation directory
        /// </summary>
        public static string SimulatorNotFoundError
        {
            get
            {
                return ResourceManager.GetString("SimulatorNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   canceled
        /// </summary>
        public static string Skipped
        {
            get
            {
                return ResourceManager.GetString("Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Idle
        /// </summary>
        public static string Stop
        {
            get
            {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stop target?
        /// </summary>
        public static string StopTarget
        {
            get
            {
                return ResourceManager.GetString("StopTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   success
        /// </summary>
        public static string Succeeded
        {
            get
            {
                return ResourceManager.GetString("Succeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Symbolic element table error
        /// </summary>
        public static string SymbolicElementTableError
        {
            get
            {
                return ResourceManager.GetString("SymbolicElementTableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   target
        /// </summary>
        public static string Target
        {
            get
            {
                return ResourceManager.GetString("Target", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Target server is already running another task
        /// </summary>
        public static string TargetAlreadyRunningError
        {
            get
            {
                return ResourceManager.GetString("TargetAlreadyRunningError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   online session is not bounded to a session manager
        /// </summary>
        public static string UnableBindingOnlineSession
        {
            get
            {
                return ResourceManager.GetString("UnableBindingOnlineSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unexpected RTOS command
        /// </summary>
        public static string UnexpectedConnectionInfo
        {
            get
            {
                return ResourceManager.GetString("UnexpectedConnectionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   upToDate
        /// </summary>
        public static string UpToDate
        {
            get
            {
                return ResourceManager.GetString("UpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   variable access creation error
        /// </summary>
        public static string VariableAccessCreationError
        {
            get
            {
                return ResourceManager.GetString("VariableAccessCreationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Variable {0} {1} was not found in the running application.
        /// </summary>
        public static string VariableNotFound
        {
            get
            {
                return ResourceManager.GetString("VariableNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Variable Not Found Error
        /// </summary>
        public static string VariableNotFoundError
        {
            get
            {
                return ResourceManager.GetString("VariableNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Community version mismatch error
        /// </summary>
        public static string VersionMismatchError
        {
            get
            {
                return ResourceManager.GetString("VersionMismatchError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Waiting
        /// </summary>
        public static string Waiting
        {
            get
            {
                return ResourceManager.GetString("Waiting", resourceCulture);
            }
        }
    }
}
