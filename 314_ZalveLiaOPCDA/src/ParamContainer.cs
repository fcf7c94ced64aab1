/*
 * Holds the server's configuration parameters, each stored in a protected field behind a property,
 * together with public static defaults. The constructor sets CamRelativePath and then calls the
 * virtual GetDefaultParameterValues. That method first assigns any [DefaultValue] attributes by
 * reflection and then copies the static defaults onto the instance properties, so nearly every
 * field initializer is overwritten before construction ends. The static defaults are writable, so
 * changing one affects only instances created afterwards.
 */
using System.ComponentModel;

namespace ZalveLia.OPC.DA
{
   // Do not requires a singleton pattern anymore
   public class ParamContainer
   {
      // default values

      public const int DefaultTargetType = 1; // TARGET_BROADCAST
      /// <summary>
      /// Has the same value as the [DefaultValue(2)] on PingRetries, but the two are not linked;
      /// the attribute is what actually initializes the property.
      /// </summary>
      public const int DefaultPingRetries = 2;
      public const int DefaultConnectMaxRetries = 0;
      /// <summary>
      /// Initial values of ParamMajorVersion and ParamMinorVersion for new instances; nothing in
      /// the constructor changes them.
      /// </summary>
      public const byte CURRENT_PARAM_MAJOR_VERSION = 1;
      public const byte CURRENT_PARAM_MINOR_VERSION = 10;
      public const int ISA_PROJECT_TYPE_3 = 0;
      public const int ISA_PROJECT_TYPE_5 = 1;
      public const string INVALID_STRING_VALUE = "NO_VALUE";
      /// <summary>
      /// Static initializers run in textual order when the type is first used.
      /// GetDefaultProjectPath creates a Settings object, so a failure there surfaces as
      /// TypeInitializationException and leaves the class unusable.
      /// </summary>
      public static string DefaultProjectPath = GetDefaultProjectPath();
      public static string DefaultMultipleProjectRootPath = GetDefaultProjectPath();
      public static int DefaultMultipleProjectMaxDepth = 3;
      public static int DefaultProjectType = 1; // IXL_TYPE_SIMPLE
      public static int DefaultTargetTcpPort = 1131;
      public static int DefaultTimeoutMultiFactor = 1;
      public static int DefaultCultureCode = 1033; // US English
      public static int DefaultConnectRetryTimeInterval = 5000; //ms
      public static int DefaultConnectNoResponseTimeOut = 4000; //ms
      public static int DefaultResourceStartDialogDelay = 2000; //ms
      public static int DefaultIPAddressesMaxCount = 3;

      public static string DefaultDownloadNetwork = "ETCP"; // TARGET_ETHERNET

      public static bool DefaultMultipleProject = false;
      public static bool DefaultHideMessageBox = true;
      public static bool DefaultManagementVariable = true;
      public static bool DefaultLockingSingleMember = false;
      public static bool DefaultAutoRestAccessGetOnAllButWrite = false;
      public static bool DefaultAutoRestAccessGetOnWrite = false;
      public static bool DefaultDownloadProgressByFile = true;
      public static int DefaultDownloadProgressDisplayThreshold = 0; // The dialog appears immediately
      public static bool DefaultLogTheLoadedElements = false;
      public static int DefaultIntervalForLoggingLoadedElements = 5000;

      /// <summary>
      /// Placeholder initial value for several int parameter fields; GetDefaultParameterValues
      /// replaces each of them during construction.
      /// </summary>
      protected const int invalidValue = 2989;
      /// <summary>
      /// Fields without initializers start at 0 or false until GetDefaultParameterValues assigns
      /// them.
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
      protected bool logTheLoadedElements;
      protected int intervalForloggingTheLoadedElements;
      /// <summary>
      /// Groups a parameter's name, type and default value. Its properties only store and return
      /// what they are given, with no check that the default matches the type.
      /// </summary>
      public struct ParamDescriptor
      {
         private string paramName;
         private System.Type paramType;
         private object defaultValue;

         public ParamDescriptor(string theParamName, System.Type theParamType, object theDefaultValue)
         {
            paramName = theParamName;
            paramType = theParamType;
            defaultValue = theDefaultValue;
         }

         public string ParamName
         {
            get
            {
               return paramName;
            }
            set
            {
               paramName = value;
            }
         }

         public System.Type ParamType
         {
            get
            {
               return paramType;
            }
            set
            {
               paramType = value;
            }
         }

         public object DefaultValue
         {
            get
            {
               return defaultValue;
            }
            set
            {
               defaultValue = value;
            }
         }
      }

      protected byte paramMajorVersion = CURRENT_PARAM_MAJOR_VERSION;
      protected byte paramMinorVersion = CURRENT_PARAM_MINOR_VERSION;

      public byte ParamMajorVersion
      {
         get
         {
            return paramMajorVersion;
         }
         set
         {
            // Each setter assigns only when the value differs, which leaves the field exactly as a
            // plain assignment would; no validation or notification is attached to any of these
            // setters.
            if (paramMajorVersion != value)
            {
               paramMajorVersion = value;
            }
         }
      }

      public byte ParamMinorVersion
      {
         get
         {
            return paramMinorVersion;
         }
         set
         {
            if (paramMinorVersion != value)
            {
               paramMinorVersion = value;
            }
         }
      }


      /// <summary>
      /// Starts as the same text as INVALID_STRING_VALUE, written as a literal; the constructor
      /// replaces it with the default log folder.
      /// </summary>
      protected string logPath = "NO_VALUE";
      public string LogPath
      {
         get
         {
            return logPath;
         }
         set
         {
            if (logPath != value)
            {
               logPath = value;
            }
         }
      }

      protected string applicationDataPath = "NO_VALUE";
      public string ApplicationDataPath
      {
         get
         {
            return applicationDataPath;
         }
         set
         {
            if (applicationDataPath != value)
            {
               applicationDataPath = value;
            }
         }
      }

      /// <summary>
      /// Set only in the constructor; GetDefaultParameterValues does not touch it.
      /// </summary>
      public string CamRelativePath { get; set; }

      protected string projectPath = "NO_VALUE";
      public string ProjectPath
      {
         get
         {
            return projectPath;
         }
         set
         {
            if (projectPath != value)
            {
               projectPath = value;
            }
         }
      }

      /// <summary>
      /// Replaced during construction by a copy of ProjectPath, not by
      /// DefaultMultipleProjectRootPath.
      /// </summary>
      protected string multipleProjectRootPath = "NO_VALUE";
      public string MultipleProjectRootPath
      {
         get
         {
            return multipleProjectRootPath;
         }
         set
         {
            if (multipleProjectRootPath != value)
            {
               multipleProjectRootPath = value;
            }
         }
      }

      protected int multipleProjectMaxDepth = invalidValue;
      public int MultipleProjectMaxDepth
      {
         get
         {
            return multipleProjectMaxDepth;
         }
         set
         {
            if (multipleProjectMaxDepth != value)
            {
               multipleProjectMaxDepth = value;
            }
         }
      }

      protected int projectType = invalidValue;
      public int ProjectType
      {
         get
         {
            return projectType;
         }
         set
         {
            if (projectType != value)
            {
               projectType = value;
            }
         }
      }

      protected int targetType = invalidValue;
      public int TargetType
      {
         get
         {
            return targetType;
         }
         set
         {
            if (targetType != value)
            {
               targetType = value;
            }
         }
      }

      protected int targetTcpPort = invalidValue;
      public int TargetTcpPort
      {
         get
         {
            return targetTcpPort;
         }
         set
         {
            if (targetTcpPort != value)
            {
               targetTcpPort = value;
            }
         }
      }

      protected string downloadNetwork = "NO_VALUE";
      public string DownloadNetwork
      {
         get
         {
            return downloadNetwork;
         }
         set
         {
            if (downloadNetwork != value)
            {
               downloadNetwork = value;
            }
         }
      }

      /// <summary>
      /// Case-insensitive prefix test: ETCP and etcp2 both return true, TCP does not, and a null
      /// name throws NullReferenceException. Being virtual, it lets a derived container recognise
      /// other networks.
      /// </summary>
      public virtual bool IsAnIpNetwork(string NetworkName)
      {
         return NetworkName.StartsWith("ETCP", System.StringComparison.OrdinalIgnoreCase);
      }

      public int IpAddressesMaxCount
      {
         get
         {
            return ipAddressesMaxCount;
         }
         set
         {
            if (ipAddressesMaxCount != value)
            {
               ipAddressesMaxCount = value;
            }
         }
      }

      public int IxlTimeoutMultiFactor
      {
         get
         {
            return ixlTimeoutMultiFactor;
         }
         set
         {
            if (ixlTimeoutMultiFactor != value)
            {
               ixlTimeoutMultiFactor = value;
            }
         }
      }

      public int ConnectRetryTimeInterval
      {
         get
         {
            return connectRetryTimeInterval;
         }
         set
         {
            if (connectRetryTimeInterval != value)
            {
               connectRetryTimeInterval = value;
            }
         }
      }

      public int ResourceStartDialogDelay
      {
         get
         {
            return resourceStartDialogDelay;
         }
         set
         {
            if (resourceStartDialogDelay != value)
            {
               resourceStartDialogDelay = value;
            }
         }
      }
      public int ConnectNoResponseTimeOut
      {
         get
         {
            return connectNoResponseTimeOut;
         }
         set
         {
            if (connectNoResponseTimeOut != value)
            {
               connectNoResponseTimeOut = value;
            }
         }
      }

      public int CultureCode
      {
         get
         {
            return cultureCode;
         }
         set
         {
            if (cultureCode != value)
            {
               cultureCode = value;
            }
         }
      }

      public bool MultipleProject
      {
         get
         {
            return multipleProject;
         }
         set
         {
            if (multipleProject != value)
            {
               multipleProject = value;
            }
         }
      }

      /// <summary>
      /// hideMessageBox, managementVariable and downloadProgressByFile have initializers equal to
      /// their static defaults, and the constructor assigns them again anyway.
      /// </summary>
      protected bool hideMessageBox = true;
      public bool HideMessageBox
      {
         get
         {
            return hideMessageBox;
         }
         set
         {
            if (hideMessageBox != value)
            {
               hideMessageBox = value;
            }
         }
      }

      protected bool managementVariable = true;
      public bool ManagementVariable
      {
         get
         {
            return managementVariable;
         }
         set
         {
            if (managementVariable != value)
            {
               managementVariable = value;
            }
         }
      }

      public bool LockingSingleMember
      {
         get
         {
            return lockingSingleMember;
         }
         set
         {
            if (lockingSingleMember != value)
            {
               lockingSingleMember = value;
            }
         }
      }

      public bool AutoRestAccessGetOnAllButWrite
      {
         get
         {
            return autoRestAccessGetOnAllButWrite;
         }
         set
         {
            if (autoRestAccessGetOnAllButWrite != value)
            {
               autoRestAccessGetOnAllButWrite = value;
            }
         }
      }

      public bool AutoRestAccessGetOnWrite
      {
         get
         {
            return autoRestAccessGetOnWrite;
         }
         set
         {
            if (autoRestAccessGetOnWrite != value)
            {
               autoRestAccessGetOnWrite = value;
            }
         }
      }

      protected bool downloadProgressByFile = true;
      public bool DownloadProgressByFile
      {
         get
         {
            return downloadProgressByFile;
         }
         set
         {
            if (downloadProgressByFile != value)
            {
               downloadProgressByFile = value;
            }
         }
      }
      /// <summary>
      /// The initializer 5000 differs from DefaultDownloadProgressDisplayThreshold, which is 0 and
      /// is assigned in the constructor, so a new instance reads 0 unless that static default was
      /// changed first.
      /// </summary>
      protected int downloadProgressDisplayThreshold = 5000;
      public int DownloadProgressDisplayThreshold
      {
         get
         {
            return downloadProgressDisplayThreshold;
         }
         set
         {
            if (downloadProgressDisplayThreshold != value)
            {
               downloadProgressDisplayThreshold = value;
            }
         }
      }
      /// <summary>
      /// Starts false with an interval of 0, then takes DefaultLogTheLoadedElements and 5000 ms
      /// from the static defaults.
      /// </summary>
      public bool LogTheLoadedElements
      {
         get
         {
            return logTheLoadedElements;
         }
         set
         {
            if (logTheLoadedElements != value)
            {
               logTheLoadedElements = value;
            }
         }
      }
      public int IntervalForloggingTheLoadedElements
      {
         get
         {
            return intervalForloggingTheLoadedElements;
         }
         set
         {
            if (intervalForloggingTheLoadedElements != value)
            {
               intervalForloggingTheLoadedElements = value;
            }
         }
      }

      /// <summary>
      /// Set by InitDefaultValueAttribute through reflection during construction, so a new instance
      /// reads 2 rather than 0; editing the attribute changes the starting value.
      /// </summary>
      [DefaultValue(2)]
      public int PingRetries { get; set; }


      /// <summary>
      /// Starts at 0 either way, since the attribute value equals the int default.
      /// </summary>
      [DefaultValue(0)]
      public int ConnectMaxRetries { get; set; }

      // The last version supported by CCW
      public const ParamVersion LATEST_VERSION = ParamVersion.V110;

      /// <summary>
      /// Field initializers have already run when this body starts. Because
      /// GetDefaultParameterValues is virtual, a derived override runs before the derived
      /// constructor's own body does.
      /// </summary>
      public ParamContainer()
      {
         // A relative path that begins one folder up; nothing here resolves it against a base
         // folder.
         CamRelativePath = System.IO.Path.Combine("..", "CAM ZalveLia 5", "5.3", "Bin");

         GetDefaultParameterValues();
      }
      protected int loadingMode = 2989;

      /// <summary>
      /// Appends the Settings value directly to the Documents folder path with no separator added,
      /// so the stored value has to bring its own leading separator.
      /// </summary>
      private static string GetDefaultProjectPath()
      {
         string pathName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
         pathName += new Settings().DefaultProjectPath;
         return pathName;
      }
      /// <summary>
      /// The per-user local application data folder followed by SOFTWARE and two fixed folder
      /// names, joined by Path.Combine.
      /// </summary>
      private static string GetDefaultLogPath()
      {
         string pathName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
         pathName = System.IO.Path.Combine(pathName, "SOFTWARE", "Fenlevio Automation", "CCW");
         return pathName;
      }
      /// <summary>
      /// Same layout as the log path, but under the all-users common application data folder.
      /// </summary>
      private static string GetDefaultApplicationDataPath()
      {
         string pathName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
         pathName = System.IO.Path.Combine(pathName, "SOFTWARE", "Fenlevio Automation", "CCW");
         return pathName;
      }


      /// <summary>
      /// InitDefaultValueAttribute runs first, so the explicit assignments below win for any
      /// property that has both an attribute and an entry here. An override that neither calls this
      /// nor assigns every parameter leaves int fields at invalidValue or 0.
      /// </summary>
      protected virtual void GetDefaultParameterValues()
      {
         InitDefaultValueAttribute();

         // Do not use global constants as defaultvalue member initializations are run first
         LogPath = GetDefaultLogPath();
         ApplicationDataPath = GetDefaultApplicationDataPath();
         ProjectPath = GetDefaultProjectPath();
         ProjectType = DefaultProjectType;
         TargetType = DefaultTargetType;
         TargetTcpPort = DefaultTargetTcpPort;
         DownloadNetwork = DefaultDownloadNetwork;
         IxlTimeoutMultiFactor = DefaultTimeoutMultiFactor;
         CultureCode = DefaultCultureCode;
         ConnectRetryTimeInterval = DefaultConnectRetryTimeInterval;
         ConnectNoResponseTimeOut = DefaultConnectNoResponseTimeOut;
         ResourceStartDialogDelay = DefaultResourceStartDialogDelay;
         IpAddressesMaxCount = DefaultIPAddressesMaxCount;
         MultipleProject = DefaultMultipleProject;
         MultipleProjectMaxDepth = DefaultMultipleProjectMaxDepth;
         HideMessageBox = DefaultHideMessageBox;
         ManagementVariable = DefaultManagementVariable;
         LockingSingleMember = DefaultLockingSingleMember;
         AutoRestAccessGetOnAllButWrite = DefaultAutoRestAccessGetOnAllButWrite;
         AutoRestAccessGetOnWrite = DefaultAutoRestAccessGetOnWrite;
         DownloadProgressByFile = DefaultDownloadProgressByFile;
         DownloadProgressDisplayThreshold = DefaultDownloadProgressDisplayThreshold;

         // Duplicates the project path, it will be changed in the parameterLoad
         MultipleProjectRootPath = ProjectPath;

         LogTheLoadedElements = DefaultLogTheLoadedElements;
         IntervalForloggingTheLoadedElements = DefaultIntervalForLoggingLoadedElements;
      }

      /// <summary>
      /// Read the DefaultValue attributes of the properties and assign their values
      /// </summary>
      private void InitDefaultValueAttribute()
      {
         // TypeDescriptor.GetProperties(this) lists the public properties of the runtime type, so
         // [DefaultValue] properties declared in a derived class are set too. Example: PingRetries
         // gets 2 and ConnectMaxRetries gets 0.
         foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
         {
            DefaultValueAttribute attr = (DefaultValueAttribute)
                property.Attributes[typeof(DefaultValueAttribute)];
            if (attr != null)
            {
               // The attribute value is passed without conversion, so it must already be of the
               // property's type; DefaultValue(2) on an int property meets this.
               property.SetValue(this, attr.Value);
            }
         }

      }
   }
}
