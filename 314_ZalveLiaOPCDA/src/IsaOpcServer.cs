/*
 * Wraps the OPC toolbox Application singleton for this server process. It sets identity and
 * behaviour, activates the licence, handles command lines that create or update the XML
 * configuration, and builds the address space in stand-alone or gateway mode. Settings live in the
 * static myParams container, filled from product information and the XML file. Initialize sets
 * toolbox properties and Prepare stores the creator and initialises the toolbox with it. Either
 * BuildNameSpace method then uses that creator and myParams, so Prepare must run first. Failures
 * are logged and reported as FailureResult, except OutOfMemoryException, which is always rethrown.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;
using Application = Softing.OPCToolbox.Server.Application;

namespace ZalveLia.OPC.DA
{
    public class IsaOpcServer
    {
        /// <summary>
        /// The result returned by every failing path of this class.
        /// </summary>
        private const int FailureResult = -2147221499;

        /// <summary>
        /// Static, so each new IsaOpcServer replaces the container that UserParams and all static
        /// methods see.
        /// </summary>
        public static ParamContainer myParams;
        protected MyCreator TheCreator;
        /// <summary>
        /// Given both to the toolbox as its minimum update rate and to the loader as its refresh
        /// rate.
        /// </summary>
        protected int minimumRefreshRate = 100;
        protected int maxDuplicateInRequestList = 1;

        /// <summary>
        /// Builds myParams through the overridable factory, so a derived server can supply its own
        /// container.
        /// </summary>
        public IsaOpcServer()
        {
            myParams = CreateParamContainer();
        }

        public string ServiceName
        {
            get { return Application.Instance.ServiceName; }
            set { Application.Instance.ServiceName = value; }
        }

        public static ParamContainer UserParams
        {
            get { return myParams; }
        }

        /// <summary>
        /// Also called by ProcessCommandLine to get a fresh default container for updating an
        /// existing XML file.
        /// </summary>
        protected virtual ParamContainer CreateParamContainer()
        {
            return new ParamContainer();
        }

        /// <summary>
        /// Registered in Initialize as the toolbox shutdown handler; it only sets the form's close
        /// event and reports success, and the actual stop is left to whatever waits on that event.
        /// </summary>
        public static int Shutdown()
        {
            Form1.OPCLog.Info("IsaOpcServer Shutdown called");
            Form1.m_closeEvent.Set();
            return ResultCode.S_OK;
        }

        /// <summary>
        /// Only sets properties on the toolbox singleton; a missing native library, a failing type
        /// initialiser or any other exception is logged and turns the result into FailureResult.
        /// </summary>
        virtual public int Initialize()
        {
            int retval = ResultCode.S_OK;

            try 
			{
	            /* Disable version switching to prevent COM Config erasure */
	            Application.Instance.VersionOtb = 420;
	            /* mandatory for this OPC server to work, otherwise the process crashes */
	            Application.Instance.AppType = EnumApplicationType.EXECUTABLE;

	            // This is the CLSID of sample or galveto : naming constraint to avoid confusion 
	            // with sample server using this CLSID
	            Application.Instance.ClsidDa     = "{A530B2A5-4B11-4ADD-A6DC-7D2C575AEB20}";
	            Application.Instance.ProgIdDa    = "Fenlevio.IXLCIP.Gateway.OPC.DA30.2";
	            Application.Instance.VerIndProgIdDa = "Fenlevio.IXLCIP.Gateway.OPC.DA30.2";
	            /* the description / display name */
	            Application.Instance.Description = "Fenlevio IXLCIP Gateway OPC DA30.2";
	            /* product version information */
	            Application.Instance.MajorVersion = 1;
	            Application.Instance.MinorVersion = 0;
	            Application.Instance.BuildNumber  = 2;
	            /* vendor information */
	            Application.Instance.VendorInfo = "Fenlevio Automation Canada, Ltd.";
	            /* possibility to set minimum update rate (e.g. when data source doesn't allow faster rates) */
	            Application.Instance.MinUpdateRateDa = minimumRefreshRate;
	            /* time in milliseconds between checking OPC clients whether they are still alive (0 = no checking, min = 1 sec) */
	            Application.Instance.ClientCheckPeriod = 4000;
	            /* char to be used as delimiter in the address space, set this member only in case of special demands for use */
	            Application.Instance.AddressSpaceDelimiter = '.';
	            /* char to be used as delimiter before property number e.g. "MyItemId@23", can be set to OPC_QUERY ('@') for no property delimiter */
	            Application.Instance.PropertyDelimiter = '@';
	            // With this subscription a shutdown request from the toolbox reaches the static
	            // Shutdown method.
	            Application.Instance.ShutdownRequest += new ShutdownHandler(Shutdown);
			}
			catch (DllNotFoundException e) 
			{
	            Form1.OPCLog.Error ("IsaOpcServer : " + e.ToString ());
	            retval = FailureResult;
			}
			catch (TypeInitializationException e) 
			{
	            Form1.OPCLog.Error ("IsaOpcServer : " + e.ToString ());
	            retval = FailureResult;
			}
			catch (OutOfMemoryException) 
			{
				throw;
			}
			catch (Exception e) 
			{
	            Form1.OPCLog.Error ("IsaOpcServer : " + e.ToString ());
	            retval = FailureResult;
			}

            return retval;
        }

        /// <summary>
        ///  Launches or terminates the server
        ///  call Application::Start and waits for signal to start shutdown
        /// </summary>
        /// <returns>Start: Error code of the method Application::Start</returns>
        public int Start()
        {
            return Application.Instance.Start();
        }

        /// <summary>
        /// Launches or terminates the server
        /// calls <c> Application.Stop()</c> and waits for signal to start shutdown
        /// <para> see C++ doc for detailed description </para>
        /// </summary>
        /// <returns>Error code of the method <c> Application.Stop()</c></returns>
        public int Stop()
        {
            return Application.Instance.Stop();
        }
        /// <summary>
        /// Launches or terminates the server
        /// call Application::Ready
        /// </summary>
        /// <returns>Error code of the method Application::Ready</returns>
        public int Ready()
        {
            return Application.Instance.Ready();
        }
        /// <summary>
        /// Launches or terminates the server
        /// waits for signal to start shutdown
        //  and calls Application::Terminate
        /// </summary>
        /// <returns>Error code of the method Application::Terminate</returns>
        public int Terminate()
        {
            return Application.Instance.Terminate();
        }

        /// <summary>
        /// Stores the creator first because both BuildNameSpace methods read TheCreator, then
        /// initialises the toolbox with it and activates the DA server feature.
        /// </summary>
        public int Prepare(MyCreator aMyCreator)
        {
            int retval = FailureResult;

            try
            {
                TheCreator = aMyCreator;
                retval = Application.Instance.Initialize(aMyCreator);

                /* activate license */
                int licResult;
                string activationKey = "YOUR-ACTIVATION-KEY";
                licResult = Application.Instance.Activate(EnumFeature.DA_SERVER, activationKey);
                // A failed activation only shows a warning box; the method still returns the
                // result of Initialize.
                if (ResultCode.FAILED(licResult))
                {
                    MessageBox.Show("License not activated", "Licensing Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                ResultCode.SUCCEEDED(retval);
            }
            catch (DllNotFoundException e)
            {
                e.GetHashCode();
                retval = FailureResult;
            }
            catch (TypeInitializationException e)
            {
                e.GetHashCode();
                retval = FailureResult;
            }
            catch (OutOfMemoryException)
			{
				throw;
			}
			catch (Exception e)
            {
                Form1.OPCLog.Error("IsaOpcServer::Prepare",e);
                retval = FailureResult;
            }
            return retval;
        }

        /// <summary>
        /// Performs command line processing
        /// </summary>
        /// <param name="commandLine">Line</param>
        /// <returns>Error code</returns>
        public int ProcessCommandLine(string commandLine)
        {
            int retVal;
            try
            {
                // Contains matches anywhere in the line, so "/RegServer" and "unregserver" both
                // take this branch.
                string lowerCmdLine = commandLine.ToLower();
                if (lowerCmdLine.Contains("regserver"))
                {
                    var result = UpdateParamsWithProductInfo();
                    if (result)
                    {
                        // Uses the ApplicationDataPath just copied from product information.
                        string xmlConfigPath = GetXmlConfigFilePath(myParams.ApplicationDataPath);
                        var readWrite = new XmlReadWrite(xmlConfigPath);
                        if (!File.Exists(xmlConfigPath))
                        {
                            Form1.OPCLog.Info("ProcessCommandLine : Creating ConfigurationFile : " + xmlConfigPath);
                            ArrayList errorInfoArrayList = readWrite.CreateOPCConfigurationFile(myParams);
                            foreach (string errorInfo in errorInfoArrayList)
                            {
                                Form1.OPCLog.Warn("ProcessCommandLine : CreateOPCConfigurationFile : " + errorInfo);
                            }
                        }
                        else
                        {
                            // Here add or remove options if XML exists
                            ParamContainer newConfig = CreateParamContainer();
                            // The update is given the fresh default container, not myParams.
                            ArrayList errorInformationArrayList = readWrite.UpdateOPCConfigurationFile(newConfig);
                            foreach (string errorInfo in errorInformationArrayList)
                            {
                                Form1.OPCLog.Warn("ProcessCommandLine : UpdateOPCConfigurationFile : " + errorInfo);
                            }
                        }
                    }
                }
                retVal = Application.Instance.ProcessCommandLine(commandLine);
            }
            catch (FileLoadException e)
            {
                // On a FileLoadException the error is logged, a minidump is written and the
                // command line is handed to the toolbox again, so the toolbox still gets it even
                // when the XML step failed.
                Form1.OPCLog.Error("ProcessCommandLine: FileLoadException:" + e.ToString());
                OpcCrashDump.CreateMiniDump(this.ToString());
                retVal = Application.Instance.ProcessCommandLine(commandLine);
            }
            return retVal;
        }

        /// <summary>
        /// A file beside the executable wins: with the program in C:\App and C:\App\OpcConfig.xml
        /// present, that file is used. Otherwise OpcConfig.xml under the given application data
        /// path is returned, whether or not it exists.
        /// </summary>
        private static string GetXmlConfigFilePath(string theDefaultAppDataPath)
        {
            const string configFileName = "OpcConfig.xml";
            var currentProcess = Process.GetCurrentProcess();
            var currentFilePath = currentProcess.MainModule.FileName;
            currentFilePath = Path.GetDirectoryName(currentFilePath);
            if (currentFilePath != null)
            {
                var prefFilePath = Path.Combine(currentFilePath, configFileName);
                if (File.Exists(prefFilePath))
                {
                    return prefFilePath;
                }
            }

            return Path.Combine(theDefaultAppDataPath, configFileName);
        }

        /// <summary>
        /// Whitespace-only input becomes "---"; other input comes back unchanged and untrimmed.
        /// </summary>
        private string GetValidString(string strInput)
        {
            if (!strInput.Trim().Equals(String.Empty))
            {
                return strInput;
            }
            return "---";
        }

        /// <summary>
        /// Writes one log line per loaded module with padded columns for name, version, file date
        /// and description; a module whose file is missing is logged as "Wrong Path".
        /// </summary>
        public void LogDllUsed()
        {
            string moduleName = String.Empty;
            try
            {
                var process = Process.GetCurrentProcess();
                ProcessModuleCollection theModules = process.Modules;
                string moduleVersion = String.Empty;
                string moduleDate = String.Empty;
                string moduleDescription = String.Empty;
                foreach (ProcessModule theModule in theModules)
                {
                    moduleName = theModule.ModuleName;
                    if (File.Exists(theModule.FileName))
                    {
                        if (theModule.FileVersionInfo.FileVersion != null)
                        {
                            moduleVersion = GetValidString(theModule.FileVersionInfo.FileVersion);
                        }
                        else
                        {
                            moduleVersion = "---No Version---";
                        }
                        var myFi = new FileInfo(theModule.FileName);
                        var lastWriteTimeDate = myFi.LastWriteTime;
                        moduleDate = GetValidString(lastWriteTimeDate.ToShortDateString());
                        if (theModule.FileVersionInfo.FileDescription != null)
                        {
                            moduleDescription = GetValidString(theModule.FileVersionInfo.FileDescription);
                        }
                        else
                        {
                            moduleDescription = "---";
                        }
                    }
                    else
                    {
                        moduleVersion = "Wrong Path";
                        moduleDate = "---";
                        moduleDescription = "---";
                    }
                    Form1.OPCLog.Info("Module: " + moduleName.PadRight(35) + " Version: " + moduleVersion.PadRight(45) + " Date: " + moduleDate.PadRight(15) + " Description: " + moduleDescription + " ");
                }
            }
            catch (OutOfMemoryException)
			{
				throw;
			}
            catch (Exception e)
            {
                // An exception ends the loop; the log names the module being handled and a
                // minidump is written.
                Form1.OPCLog.Error("LogDllUsed : Module=" + moduleName + " ,Exception ", e);
                OpcCrashDump.CreateMiniDump(ToString());
            }
        }

        /// <summary>
        /// Build stand alone address space
        /// </summary>
        /// <param name="configPath">Path to configuration file</param>
        /// <param name="applicationDataPath">Path to application data</param>
        /// <returns>Zero on success, error code on failure</returns>
        public int BuildNameSpaceStandAlone(string configPath, string applicationDataPath)
        {
            try
            {
                myParams.LogPath = configPath;
                myParams.ApplicationDataPath = applicationDataPath;
                string xmlConfigPath = GetXmlConfigFilePath(applicationDataPath);
                var readWrite = new XmlReadWrite(xmlConfigPath);
                ArrayList errorInformationArrayList = readWrite.ReadOPCConfigurationFile(myParams);
                foreach (string errorInfo in errorInformationArrayList)
                {
                    Form1.OPCLog.Warn(
                        "BuildNameSpaceStandAlone: XML Configuration file : " + errorInfo);
                }
                List<string> theParamList = readWrite.GetParamValueList(myParams);
                foreach (string theParam in theParamList)
                {
                    Form1.OPCLog.Info(theParam);
                }
                /* 
               * Not all command line parameters are in the XML configuration file(ApplicationDataPath ...) 
               * In order to keep the same behavior all parameters are set.
               * In addition Project is dynamically added/removed from the address space.
               * That's why ManagementVariable is first set to false here.
               * The Management variables will be added dynamically after the first project is loaded.
               */
                myParams.ManagementVariable = false;

                Isa5Loader theIsa5Loader = AllocateLoader(TheCreator, minimumRefreshRate, myParams);
                // The root may be null here; only the DefaultProjectName assignment checks it.
                var root = (IsaDaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot;

                // Single project mode
                string theProjectPath = myParams.ProjectPath;
                // Multiple project mode
                if (myParams.MultipleProject)
                {
                    string alternateDefaultProjectName = theProjectPath;
                    string rootProjectDir = myParams.MultipleProjectRootPath;
                    // cutPoint stays 0, and the default name unchanged, unless the root path ends
                    // with a separator.
                    int cutPoint = 0;
                    if (rootProjectDir.Length > 0)
                    {
                        if ((rootProjectDir[rootProjectDir.Length - 1] == '\\') ||
                            (rootProjectDir[rootProjectDir.Length - 1] == '/'))
                        {
                            // Example: root "C:\Proj\" becomes "C:\Proj" and cutPoint is 2, so a
                            // ProjectPath of "C:\Proj\A" matches and the default name becomes
                            // "Proj\A".
                            rootProjectDir = rootProjectDir.Substring(0, rootProjectDir.Length - 1);
                            cutPoint = rootProjectDir.LastIndexOf("\\");

                            if (alternateDefaultProjectName.StartsWith(rootProjectDir, StringComparison.OrdinalIgnoreCase))
                                alternateDefaultProjectName = alternateDefaultProjectName.Remove(0, cutPoint + 1);
                        }
                    }
                    var projectDirectoryList = new List<string>();
                    int directoryCount = 0;
                    // An empty root path reaches Directory.GetDirectories, which throws; the catch
                    // below then returns FailureResult.
                    GetProjectDirectoryList(directoryCount, rootProjectDir, projectDirectoryList);

                    // Avoid 2 defaults project name when user specify a default project
                    if (root != null) root.DefaultProjectName = alternateDefaultProjectName;

                    if (projectDirectoryList.Count > 0)
                    {
                        Form1.OPCLog.Info("BuildNameSpaceStandAlone : Multiple Project Mode");
                        int index = 0;
                        foreach (string projectDirectoryName in projectDirectoryList)
                        {
                            index++;
                            string logger = "Project " + index + " : " + projectDirectoryName;
                            Form1.OPCLog.Info(logger);
                        }
                        foreach (string projectDirectoryName in projectDirectoryList)
                        {
                            // A directory is listed when it holds any .MDB file, but a tree is
                            // built only where PrjLibrary.mdb exists.
                            if (File.Exists(projectDirectoryName + "\\PrjLibrary.mdb"))
                            {
                                theIsa5Loader.CreateZalveLiaProjectsTree(projectDirectoryName,
                                    3, (uint)myParams.TargetType, true);
                            }
                        }
                    }
                    else
                    {
                        Form1.OPCLog.Warn("BuildNameSpaceStandAlone : No project found");
                    }
                }
                else
                {
                    // One trailing separator is removed, so "C:\Proj\A\" is passed as "C:\Proj\A";
                    // an empty path is passed as is.
                    if (theProjectPath.Length > 0)
                    {
                        if ((theProjectPath[theProjectPath.Length - 1] == '\\') ||
                            (theProjectPath[theProjectPath.Length - 1] == '/'))
                            theProjectPath = theProjectPath.Substring(0, theProjectPath.Length - 1);
                    }

                    theIsa5Loader.CreateZalveLiaProjectsTree(theProjectPath, 3, (uint)myParams.TargetType, false);
                }
            }
            catch (OutOfMemoryException)
			{
				throw;
			}
			catch (Exception e)
            {
                Form1.OPCLog.Error("BuildNameSpaceStandAlone : Exception : ", e);
                return FailureResult;
            }
            return ResultCode.S_OK;
        }

        /// <summary>
        /// Build gateway address space
        /// </summary>
        /// <param name="configPath">Path to configuration file</param>
        /// <param name="applicationDataPath">Path to application data</param>
        /// <returns>Zero on success, error code on failure</returns>
        public int BuildNameSpaceGateway(string configPath, string applicationDataPath)
        {
            try
            {
                myParams.LogPath = configPath;
                myParams.ApplicationDataPath = applicationDataPath;
                string xmlConfigPath = GetXmlConfigFilePath(applicationDataPath);
                var readWrite = new XmlReadWrite(xmlConfigPath);
                ArrayList errorInformationArrayList = readWrite.ReadOPCConfigurationFile(myParams);
                foreach (string errorInfo in errorInformationArrayList)
                {
                    Form1.OPCLog.Warn("BuildNameSpaceGateway: XML Configuration file : " + errorInfo);
                }
                List<string> theParamList = readWrite.GetParamValueList(myParams);
                foreach (string theParam in theParamList)
                {
                    Form1.OPCLog.Info(theParam);
                }

                Isa5Loader theIsa5Loader = AllocateLoader(TheCreator, minimumRefreshRate, myParams);
                var root = (IsaDaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot;
                if (root != null)
                {
                    // project management is added only in gateway mode, not in stand alone mode
                    var projectManagementNode = (ZalveLiaDaAddressSpaceElement)TheCreator.CreateMyDaAddressSpaceElement();
                    projectManagementNode.Name = ("project management".ToLowerInvariant()); /* address space is not case sensible */
                    projectManagementNode.IoMode = EnumIoMode.NONE;
                    projectManagementNode.HasChildren = true;
                    projectManagementNode.IsaProjectElement = EnumIsaProjectElement.PROJECT;
                    projectManagementNode.IsaNetwork = "Unknown";
                    // We do not have the net number but this value is not use in gateway mode
                    root.AddChild(projectManagementNode);
                    theIsa5Loader.AddManagementVariable("LOAD PROJECT", "STRING", projectManagementNode, EnumAccessRights.READWRITEABLE, false, true);

                    var theComList = new IsaComList();
                    var theProjLoaderThread = new ProjectLoaderThread(theComList, theIsa5Loader);
                    // The command list and loader thread are linked both ways and then handed to
                    // the creator.
                    theComList.SetCommThread(theProjLoaderThread);
                    TheCreator.PersistLoadProjectThread(theComList, theProjLoaderThread);
                }
                else
                {
                    // A missing root is logged, but the method still returns S_OK.
                    Form1.OPCLog.Error("BuildNameSpaceGateway : Could not get the OPC tree root");
                }
            }
            catch (OutOfMemoryException)
			{
				throw;
			}
			catch (Exception e)
            {
                Form1.OPCLog.Error("BuildNameSpaceGateway : Exception : ", e);
                return FailureResult;
            }
            return ResultCode.S_OK;
        }

        /// <summary>
        /// Virtual so a derived server can supply its own loader; both build methods get their
        /// loader here.
        /// </summary>
        virtual internal Isa5Loader AllocateLoader(MyCreator aCreator, int refreshRate, ParamContainer theUserParams)
        {
            return new Isa5Loader(aCreator, refreshRate, theUserParams);
        }

        /// <summary>
        /// Collects project directories depth-first. A directory holding an .MDB file is recorded
        /// and not searched further; other directories are searched while the level stays below
        /// MultipleProjectMaxDepth. With a maximum depth of 2 the first call runs at level 1 and
        /// recurses once, so directories up to two levels below the root are examined.
        /// </summary>
        void GetProjectDirectoryList(int subDirLevel, string theRootPath, List<string> projectDirectoryList)
        {
            subDirLevel = subDirLevel + 1;
            string[] subDirList = Directory.GetDirectories(theRootPath);
            foreach (string theSubDirPath in subDirList)
            {
                if (IsValidProjectDirectory(theSubDirPath))
                {
                    projectDirectoryList.Add(theSubDirPath);
                }
                else
                {
                    if (subDirLevel < myParams.MultipleProjectMaxDepth)
                    {
                        GetProjectDirectoryList(subDirLevel, theSubDirPath, projectDirectoryList);
                    }
                }
            }
        }

        bool IsValidProjectDirectory(string theDirPath)
        {
            const string theMdbNamePattern = "*.MDB";
            // Only the directory's own files count; .MDB files in subdirectories are ignored.
            string[] theMdbList = Directory.GetFiles(theDirPath, theMdbNamePattern, SearchOption.TopDirectoryOnly);
            return theMdbList.Count() != 0;
        }

        /// <summary>
        /// Copies the log path, application data path and management flag from product information.
        /// An InvalidDataException or IOException resets defaults and returns false, so
        /// ProcessCommandLine skips the XML step. Other exceptions reach the caller.
        /// </summary>
        private static bool UpdateParamsWithProductInfo()
        {
                try
                {
                    var productInfo = ZalveLia.Opc.ProductInfo.ProductInfoInstance.ProductInfo;
                    myParams.LogPath = productInfo.LogPath;
                    myParams.ApplicationDataPath = productInfo.ApplicationDataPath;
                    myParams.ManagementVariable = productInfo.ManagementVariable;
                }
                catch (InvalidDataException exception)
                {
                    LogExceptionAndSetDefaultParams(exception);
                    return false;
                }
                catch (IOException exception)
                {
                    LogExceptionAndSetDefaultParams(exception);
                    return false;
                }
                return true;
        }

        /// <summary>
        /// The fallback turns management variables off and puts the log path under the local
        /// application data folder; ApplicationDataPath keeps its previous value.
        /// </summary>
        private static void LogExceptionAndSetDefaultParams(Exception ex)
        {
            Form1.OPCLog.Error("IsaOpcServer: " + ex.Message);
            myParams.ManagementVariable = false;
            myParams.LogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"SOFTWARE\\Fenlevio Automation\\CCW");
        }
    }
}
