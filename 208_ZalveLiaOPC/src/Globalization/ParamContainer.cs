/*
 * Holds one set of connection, project and download settings as mutable properties and fills them
 * with defaults when an instance is built. Field initializers first put sentinel values in place:
 * "NO_VALUE" strings and invalidValue ints. The constructor then sets CamRelativePath and calls
 * GetDefaultParameterValues, which overwrites each property from the static DEFAULT_ fields and
 * the two path helpers. paramList separately describes parameters by name, type and default value,
 * with its own literal defaults, and nothing in the class reads it to set the properties. The
 * version bytes start at the current major and minor constants and can be changed independently of
 * the read-only latest values.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.Globalization
{
    public class ParamContainer
    {
        #region ParamContainer

        #region Enum Version
        /// <summary>
        /// Members are numbered from 0 in order, so V10 is 0 and V15 is 5. Inserting a member in
        /// the middle would shift the numbers of every member after it, which matters wherever the
        /// integer value is stored or compared.
        /// </summary>
        public enum ParamVersion :int
        {            
            V10,
            V11,
            V12,
            V13,
            V14,
            V15
        };

        /// <summary>
        /// Together these match LATEST_VERSION, since major 1 and minor 5 correspond to V15. They
        /// seed both the paramMajorVersion/paramMinorVersion fields and the read-only Latest
        /// properties, so changing one constant moves both.
        /// </summary>
        public const byte CURRENT_PARAM_MAJOR_VERSION  = 1;
        public const byte CURRENT_PARAM_MINOR_VERSION = 5;

        /// <summary>
        /// These are widened to int so the Latest properties can return int while the public
        /// constants stay byte.
        /// </summary>
        private const int latestMajorVersion = CURRENT_PARAM_MAJOR_VERSION;
        private const int latestMinorVersion = CURRENT_PARAM_MINOR_VERSION;

        public const ParamVersion LATEST_VERSION = ParamVersion.V15;

        #endregion

        #region  Constant

        /// <summary>
        /// These integer codes are what ProjectType, TargetType and LoadingMode are meant to hold,
        /// but those properties accept any int without checking it against them.
        /// </summary>
        public const int ISA_PROJECT_TYPE_3 =	0; 
		public const int ISA_PROJECT_TYPE_5 =	1; 
 
		public const int ISA_TARGET_TYPE_SIM =	0; 
		public const int ISA_TARGET_TYPE_TIC =	1; 
		public const int ISA_TARGET_TYPE_C =	2; 

		public const int ISA_LOADING_MODE_FULL = 0;                      		
		public const int ISA_LOADING_MODE_NO_VAR = 1;			
		public const int ISA_LOADING_MODE_SYS_VAR = 2;
		public const int ISA_LOADING_MODE_SYS_IONAMED_VAR = 3;
        #endregion

		/// <summary>
		/// Because this is a struct, copies are independent. A descriptor copied into a local or a
		/// foreach variable can be changed without touching the array, whereas assigning through
		/// ParamList[i] changes the stored element.
		/// </summary>
		public struct ParamDescriptor
		{
            private string paramName;
			private System.Type paramType;
			private object defaultValue;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="theParamName">name of the parameter</param>
            /// <param name="theParamType">it's type</param>
            /// <param name="theDefaultValue">it's default value</param>
            public ParamDescriptor(string theParamName, System.Type theParamType, object theDefaultValue)
			{
				this.paramName = theParamName;
				this.paramType = theParamType;
				this.defaultValue = theDefaultValue;
			}

            /// <summary>
            /// Name of the parameter
            /// </summary>
            public string ParamName
			{
				get { return paramName; }
				set { paramName = value; }
			}

            /// <summary>
            /// Parameter's type
            /// </summary>
            public System.Type ParamType
			{
				get { return paramType; }
				set { paramType = value; }
			}

            /// <summary>
            /// Default value of the parameter
            /// </summary>
            public object DefaultValue
			{
				get{ return defaultValue; }
				set{ defaultValue = value; }
			}
		}
     
		
		/// <summary>
		/// The field initializer builds this once per instance, so GetDefaultProjectPath runs twice
		/// for every new object. Each boxed default value has the runtime type named by its
		/// ParamType. readonly only stops the field from being replaced, not its elements from
		/// being changed through ParamList.
		/// </summary>
		private readonly ParamDescriptor[] paramList = new ParamDescriptor[] 
			{
                new ParamDescriptor("ProjectPath", typeof(string), GetDefaultProjectPath()),
                new ParamDescriptor("MultipleProjectRootPath", typeof(string), GetDefaultProjectPath()),
                new ParamDescriptor("MultipleProjectMaxDepth", typeof(int), 2),
                new ParamDescriptor("ProjectType", typeof(int), ISA_PROJECT_TYPE_5),
                new ParamDescriptor("TargetType", typeof(int), ISA_TARGET_TYPE_TIC),
				new ParamDescriptor("DownloadNetwork", typeof(String), "ETCP"), 
				new ParamDescriptor("TargetPortNumber", typeof(int), 1131), 
				new ParamDescriptor("IxlTimeoutMultiFactor", typeof(int), 3), 
				new ParamDescriptor("ConnectRetryTimeInterval", typeof(int), 2000),
				new ParamDescriptor("ConnectNoResponseTimeOut", typeof(int), 10000),
				new ParamDescriptor("ResourceStartDialogDelay", typeof(int), 2000),
				new ParamDescriptor("CultureCode", typeof(int), 1033),
				new ParamDescriptor("MultipleProject", typeof(Boolean), false),
				new ParamDescriptor("HideMessageBox",typeof(Boolean),true),
				new ParamDescriptor("ManagementVariable",typeof(Boolean),true),
				new ParamDescriptor("LockingSingleMember",typeof(Boolean),false),
				new ParamDescriptor("AutoRestAccessGetOnAllButWrite",typeof(Boolean),true),
				new ParamDescriptor("AutoRestAccessGetOnWrite", typeof(Boolean), false),
				new ParamDescriptor("DownloadProgressByFile", typeof(Boolean), true),
				new ParamDescriptor("DownloadProgressDisplayThreshold", typeof(int), 0),
				new ParamDescriptor("LoadingMode", typeof(int), ISA_LOADING_MODE_FULL)            
			}
		;
		/// <summary>
		/// Constructor
		/// </summary>
        public ParamContainer()
        {
            // Relative path with the platform separator. On Windows it yields ..\CAM ZalveLia
            // 5\5.3\Bin.
            CamRelativePath = Path.Combine("..", "CAM ZalveLia 5", "5.3", "Bin");
            // This runs after all field initializers, so every sentinel is replaced here. Because
            // the method is virtual, an override in a derived class runs before that class's own
            // constructor body and sees only its field initializers.
            GetDefaultParameterValues();
        }
	
		#region Public Attribute
		/// <summary>
		/// Returns the same array instance each time, not a copy, so all callers share its
		/// descriptors and can alter them.
		/// </summary>
		public ParamDescriptor[] ParamList { get { return paramList; } }
        
		/// <summary>
		/// Starts at CURRENT_PARAM_MAJOR_VERSION. Setting it leaves LatestMajorVersion unchanged,
		/// since that property reads a constant.
		/// </summary>
		public Byte ParamMajorVersion
		{
			get{return  paramMajorVersion;}
			set
			{
				if(paramMajorVersion!= value)
					paramMajorVersion = value;
			}
		}

		public Byte ParamMinorVersion
		{
			get{return paramMinorVersion;}
			set
			{
				if(paramMinorVersion!=value)
					paramMinorVersion = value;
			}
		}

        /// <summary>
        /// Id current major version
        /// </summary>
		public int LatestMajorVersion
		{
			get{return latestMajorVersion;}
		}

        /// <summary>
        /// Gets current minor version
        /// </summary>
        public int LatestMinorVersion
		{
			get{return latestMinorVersion;}
		}
        
        /// <summary>
        /// LogPath has no entry in paramList, and its default comes only from GetDefaultLogPath.
        /// </summary>
        public string LogPath
		{
			get{return logPath;}
			set
			{
				if(logPath!=value)
					logPath = value;
			}
		}

        /// <summary>
        /// Gets and sets the relative path under the ZalveLia installation folder to get the CamLib and also the DBase files
        /// </summary> 
        public string CamRelativePath { get; set; }
        
        public string ProjectPath
		{
			get{return projectPath;}
			set
			{
				if(projectPath!=value)
					projectPath = value;
			}
		}
		
        /// <summary>
        /// The string used as the Root of all projects
        /// </summary>
		public string MultipleProjectRootPath
		{
			get{return multipleProjectRootPath;}
			set
			{
				if(multipleProjectRootPath != value)
					multipleProjectRootPath = value;
			}
		}

        /// <summary>
        /// Number of folder depths to deal with for multiple project
        /// </summary>
        public int MultipleProjectMaxDepth
		{
			get{return multipleProjectMaxDepth;}
			set
			{
				if(multipleProjectMaxDepth != value)
					multipleProjectMaxDepth = value;
			}
		}

      
		/// <summary>
		/// Use ISA_PROJECT_TYPE_3 or ISA_PROJECT_TYPE_5
		/// </summary>
        public int ProjectType
		{
			get{return projectType;}
			set
			{
				if(projectType!= value)
					projectType = value;
			}
		}
		/// <summary>
        /// Use ISA ISA_TARGET_TYPE_SIM, ISA_TARGET_TYPE_TIC or ISA_TARGET_TYPE_C
		/// </summary>
		public int TargetType
		{
			get{return targetType;}
			set
			{
				if(targetType!= value)
				targetType = value;
			}
		}

		public int TargetTcpPort
		{
			get{return targetTcpPort;}
			set
			{
				if(targetTcpPort!= value)
					targetTcpPort = value;
			}
		}
		
		public string DownloadNetwork
		{
			get{return downloadNetwork;}
			set
			{
				if(downloadNetwork!= value)
					downloadNetwork = value;
			}
		}

        /// <summary>
        /// Test if the network type is IP Ethernet
        /// </summary>
        public virtual bool IsAnIpNetwork(string NetworkName)
        {
            // Matches by prefix using an ordinal, case-insensitive comparison: "ETCP", "etcp" and
            // "ETCP2" give true, while "TCP" and the empty string give false. A null NetworkName
            // throws NullReferenceException because StartsWith is called on it.
            return NetworkName.StartsWith("ETCP", StringComparison.OrdinalIgnoreCase);
        }
				
		/// <summary>
		/// This has no entry in paramList. GetDefaultParameterValues sets it to
		/// DEFAULT_IpAddressesMaxCount, which is 3.
		/// </summary>
		public int IpAddressesMaxCount
		{
			get{return ipAddressesMaxCount;}
			set
			{
				if (ipAddressesMaxCount!= value)
					ipAddressesMaxCount = value;
			}
		}
		
		public int IxlTimeoutMultiFactor
		{
			get{return ixlTimeoutMultiFactor;}
			set
			{
				if (ixlTimeoutMultiFactor!=value)
					ixlTimeoutMultiFactor = value;
			}
		}

		public int ConnectRetryTimeInterval
		{
			get{return connectRetryTimeInterval;}
			set
			{
				if(connectRetryTimeInterval!=value)
					connectRetryTimeInterval = value;
			}
		}

		public int ResourceStartDialogDelay
		{
			get{return resourceStartDialogDelay;}
			set
			{
				if(resourceStartDialogDelay!=value)
					resourceStartDialogDelay = value;
			}
		}

		public int ConnectNoResponseTimeOut
		{
			get{return connectNoResponseTimeOut;}
			set
			{
				if(connectNoResponseTimeOut!=value)
					connectNoResponseTimeOut = value;
			}
		}

		public int CultureCode
		{
			get{return cultureCode;}
			set
			{
				if(cultureCode!= value)	
					cultureCode= value;
			}
		}
        public int LoadingMode
		{
			get{return loadingMode;}
			set
			{
				if(loadingMode!= value)	
					loadingMode= value;

			}
		}

		public bool MultipleProject
		{
			get{return multipleProject;}
			set
			{
				if(multipleProject != value)
					multipleProject = value;
			}
		}
		
		public bool HideMessageBox
		{
			get{return hideMessageBox;}
			set
			{
				if(hideMessageBox != value)
					hideMessageBox = value;
			}
		}

		public bool ManagementVariable
		{
			get{return  managementVariable  ;}
			set
			{
				if( managementVariable  != value)
					 managementVariable   = value;
			}
		}


		public bool LockingSingleMember
		{
			get{return lockingSingleMember;}
			set
			{
				if(lockingSingleMember!=value)
					lockingSingleMember = value;
			}
		}
		
		
		public bool AutoRestAccessGetOnAllButWrite
		{
			get{return autoRestAccessGetOnAllButWrite;}
			set
			{
				if(autoRestAccessGetOnAllButWrite!=value)
					autoRestAccessGetOnAllButWrite = value;
			}
		}
		
		public bool AutoRestAccessGetOnWrite
		{
			get{return autoRestAccessGetOnWrite;}
			set
			{
				if(autoRestAccessGetOnWrite!=value)
					autoRestAccessGetOnWrite =value;
			}
		}

		public bool DownloadProgressByFile
		{
			get{return downloadProgressByFile;}
			set
			{
				if( downloadProgressByFile!=value)
					downloadProgressByFile  = value;
			}
		}
		public int DownloadProgressDisplayThreshold
		{
			get{return downloadProgressDisplayThreshold;}
			set
			{
				if(downloadProgressDisplayThreshold!=value)
					downloadProgressDisplayThreshold = value;
			}
		}
		#endregion
		#region default parameters
        /// <summary>
        /// Evaluated once when the type is initialized, so it reflects the Documents folder at that
        /// moment. GetDefaultParameterValues calls GetDefaultProjectPath again instead of reading
        /// these fields.
        /// </summary>
        public static String DEFAULT_ProjectPath = GetDefaultProjectPath();
        public static String DEFAULT_MultipleProjectRootPath = GetDefaultProjectPath();

		/// <summary>
		/// These are mutable statics: assigning one changes the defaults for every ParamContainer
		/// built afterwards, but not for instances that already exist.
		/// </summary>
		public static int DEFAULT_multipleProjectMaxDepth = 2;
		public static int DEFAULT_projectType = ISA_PROJECT_TYPE_5;
        public static int DEFAULT_targetType = ISA_TARGET_TYPE_TIC;
        public static int DEFAULT_targetTcpPort = 1131;
        public static int DEFAULT_ixlTimeoutMultiFactor = 1;
        public static int DEFAULT_cultureCode = 1033; // English USA
		public static int DEFAULT_connectRetryTimeInterval = 30000;
		public static int DEFAULT_connectNoResponseTimeOut = 2000;
		public static int DEFAULT_resourceStartDialogDelay = 2000;
		public static int DEFAULT_IpAddressesMaxCount = 3;
		public static string DEFAULT_downloadNetwork = "ETCP";
		public static bool DEFAULT_multipleProject = false;
		public static bool DEFAULT_HideMessageBox = true;
		public static bool DEFAULT_ManagementVariable = true;
		public static bool DEFAULT_LockingSingleMember = false;
		public static bool DEFAULT_autoRestAccessGetOnAllButWrite = false;
		public static bool DEFAULT_autoRestAccessGetOnWrite = false;
		public static bool DEFAULT_downloadProgressByFile = true;
		public static int DEFAULT_downloadProgressDisplayThreshold = 0;
        public static int DEFAULT_loadingMode = ISA_LOADING_MODE_FULL;
       #endregion

		#region Protected Attribute
		protected Byte paramMajorVersion = CURRENT_PARAM_MAJOR_VERSION;
		protected Byte paramMinorVersion = CURRENT_PARAM_MINOR_VERSION;

		/// <summary>
		/// "NO_VALUE" equals INVALID_STRING_VALUE and marks a string that has not been set yet. The
		/// constructor replaces logPath, projectPath, multipleProjectRootPath and downloadNetwork.
		/// </summary>
		protected string logPath = "NO_VALUE";
		protected string projectPath = "NO_VALUE";
		protected string multipleProjectRootPath = "NO_VALUE";
		protected int multipleProjectMaxDepth = invalidValue;
		protected string downloadNetwork = "NO_VALUE";
		protected int projectType = invalidValue;
		protected int targetType = invalidValue;
        protected int targetTcpPort = invalidValue;
		protected bool hideMessageBox = true;
		protected bool managementVariable = true;
        /// <summary>
        /// This sentinel marks int settings that have not been assigned yet.
        /// GetDefaultParameterValues replaces it in multipleProjectMaxDepth, projectType,
        /// targetType, targetTcpPort and loadingMode. Because it is const, initializers declared
        /// above it can still use it.
        /// </summary>
        protected const int invalidValue = 2989; 
		/// <summary>
		/// These fields hold the language defaults, 0 or false, until GetDefaultParameterValues
		/// assigns them.
		/// </summary>
		protected int ipAddressesMaxCount;
		protected int ixlTimeoutMultiFactor;
        protected int cultureCode;
		protected int connectRetryTimeInterval;
		protected int connectNoResponseTimeOut;
		protected int resourceStartDialogDelay;
		protected bool multipleProject;
		protected bool lockingSingleMember;
		
		protected bool autoRestAccessGetOnAllButWrite;
		protected bool autoRestAccessGetOnWrite;
		
		protected bool downloadProgressByFile = true;
		/// <summary>
		/// This 5000 lasts only until the constructor assigns
		/// DEFAULT_downloadProgressDisplayThreshold, which is 0.
		/// </summary>
		protected int downloadProgressDisplayThreshold = 5000;
        protected int loadingMode = invalidValue;
        #endregion


        #endregion

        #region named parameter
        public const string INVALID_STRING_VALUE = "NO_VALUE";
        #endregion

        #region Default value
        /// <summary>
        /// With CommonApplicationData at C:\ProgramData, the result is
        /// C:\ProgramData\ZalveLia\6.4\ZalveLia Gateway. The backslashes are literal, so the path
        /// is in Windows form.
        /// </summary>
        private static string GetDefaultLogPath()
		{
			string tmp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			tmp = tmp + "\\ZalveLia\\6.4\\ZalveLia Gateway";
			return tmp;
		}

		private static string GetDefaultProjectPath()
		{
			// Builds the path with hard-coded backslashes, so it is in Windows form. With a
			// Documents folder of C:\Docs the result is C:\Docs\ZalveLia 6.3\Projects.
			string tmp = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			tmp = tmp + "\\ZalveLia 6.3\\Projects";
			return tmp;
		}
		
		/// <summary>
		/// The order here holds one dependency: MultipleProjectRootPath is copied from ProjectPath
		/// at the end. Moving that line above the ProjectPath assignment would copy the previous
		/// value instead, which is "NO_VALUE" on first construction. Values come from the DEFAULT_
		/// statics, not from paramList, so the two sets of defaults must be edited separately.
		/// CamRelativePath and the version bytes are left as they are.
		/// </summary>
		protected virtual void GetDefaultParameterValues() 
		{
			LogPath = GetDefaultLogPath();
			ProjectPath = GetDefaultProjectPath();
			ProjectType = DEFAULT_projectType ;
			TargetType = DEFAULT_targetType;
			TargetTcpPort = DEFAULT_targetTcpPort;
			DownloadNetwork = DEFAULT_downloadNetwork;
			IxlTimeoutMultiFactor = DEFAULT_ixlTimeoutMultiFactor;
			CultureCode = DEFAULT_cultureCode;
			ConnectRetryTimeInterval = DEFAULT_connectRetryTimeInterval;
			ConnectNoResponseTimeOut = DEFAULT_connectNoResponseTimeOut;
			ResourceStartDialogDelay = DEFAULT_resourceStartDialogDelay;
			IpAddressesMaxCount = DEFAULT_IpAddressesMaxCount;
			MultipleProject = DEFAULT_multipleProject;
			MultipleProjectMaxDepth = DEFAULT_multipleProjectMaxDepth;
			HideMessageBox = DEFAULT_HideMessageBox;
			ManagementVariable = DEFAULT_ManagementVariable;
			LockingSingleMember = DEFAULT_LockingSingleMember;
			AutoRestAccessGetOnAllButWrite = DEFAULT_autoRestAccessGetOnAllButWrite;
			AutoRestAccessGetOnWrite = DEFAULT_autoRestAccessGetOnWrite;
			DownloadProgressByFile = DEFAULT_downloadProgressByFile;
			DownloadProgressDisplayThreshold = DEFAULT_downloadProgressDisplayThreshold;
			LoadingMode = DEFAULT_loadingMode ;
			MultipleProjectRootPath = ProjectPath;
		}		
		#endregion 
    }	
}
