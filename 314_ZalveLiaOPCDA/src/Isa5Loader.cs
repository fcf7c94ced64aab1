/*
 * Builds the OPC DA address space for the projects it loads and creates the communication queues
 * and threads that serve that address space. CreateZalveLiaProjectsTree chooses where resources
 * come from by database version: OLE DB queries on the project's PrjLibrary.mdb, or a network
 * configuration file handled by NetworkConfigFileLoader. For each chosen resource,
 * AddResourceAndConfig adds the config and resource branches, the management items and the queues,
 * and calls ReadSymbolTableOfResource. That method parses a binary header and then the [MAIN],
 * [POU], [TYPE] and [VARIABLE] sections into leaves, expanding arrays and structures and recording
 * VAs on the ResourceDescriptor. The type, POU, I/O and physical-symbol tables are instance fields
 * that each read clears, so only one symbol table is read at a time, and a type or POU must be
 * declared before the variables that use it. RSI serial threads are created only after all of a
 * project's resources have been added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using EvvoLor.Loader;
using log4net;


namespace ZalveLia.OPC.DA
{
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text;
    using System.Net;
    using Softing.OPCToolbox;
    using Softing.OPCToolbox.Server;
    using System.IO.Ports;
    using System.Linq;

    /// <summary>
    ///     Open the project, read its database and symbol tables, build the OPC tree and create the communication threads and their request queues
    /// </summary>
    internal partial class Isa5Loader : IResourceAndConfigurationManager
    {
        /// <summary>
        /// AcquireLock hands out this object so that callers can synchronize on one object per
        /// loader. No method of this class takes the lock itself.
        /// </summary>
        private readonly Object lockThis = new Object();
        /// <summary>
        ///     Thread refresh rate
        /// </summary>
        private readonly int threadRefreshRate = 100;
        /// <summary>
        ///     Hashtable containing all the POU (key=int,value=string)
        /// </summary>
        private readonly Hashtable isaProPOUTableList = new Hashtable();
        /// <summary>
        ///     POUs for each Target
        /// </summary>
        private readonly Dictionary<uint, Hashtable> POUTableListForTarget = new Dictionary<uint, Hashtable>();
        /// <summary>
        ///     Hashtable containing all the IOVariable (key=string,value=ZalveLiaDaAddressSpaceElement)
        /// </summary>
        private readonly Hashtable isaProIOVariableTableList = new Hashtable();
        /// <summary>
        ///     Hashtable containing all the System POU (key=int,value=string)
        /// </summary>
        private Hashtable isaProSysPOUTableList = new Hashtable();
        /// <summary>
        ///     Hashtable containing the SFC step and transition variables (key=item id,value=VA)
        /// </summary>
        private readonly Hashtable isaProSfcRelatedTableList = new Hashtable();
        /// <summary>
        ///     Hashtable containing all the rsi parameters (key=string,value=netParamRSI)
        /// </summary>
        private readonly IsaRsiParameterTableList isaRSIParameterTableList = new IsaRsiParameterTableList();
        /// <summary>
        ///     ArrayList containing all the RSI parameters (type of RsiConfig)
        /// </summary>
        private readonly ArrayList rsiConfigList = new ArrayList();

        /// <summary>
        ///     Creator object
        /// </summary>
        private readonly MyCreator TheCreator;

        /// <summary>
        /// Holds the projects loaded so far, looked up by ProjectName in LoadProjectTree,
        /// GetResourceDescriptor and ReloadSymbolTableOfResource. CreateZalveLiaProjectsTree adds a
        /// descriptor before loading, and ForgetProject removes it again on failure, so a later
        /// load of the same folder is not answered as already loaded.
        /// </summary>
        private readonly List<ProjectDescriptor> _myProjects = new List<ProjectDescriptor>();

        /// <summary>
        /// These fields hold the resource management branch and the directly represented variable
        /// branch of the resource currently being built or read. AddResourceAndConfig assigns them
        /// through ref calls, and ReadSymbolTableOfResource resets them from the descriptor. This
        /// matters because CreateStructureVariable and LoadVarSection hang __STEPPINGINFO and _io_
        /// items under whichever branch these fields hold at that moment.
        /// </summary>
        private ZalveLiaDaAddressSpaceElement daResourceManagement;
        private ZalveLiaDaAddressSpaceElement daDRVariable;

        /// <summary>
        ///     RSI parameters for the RSI adapter
        /// </summary>
        private string ipNetwork = "ETCP";
        /// <summary>
        /// Index of the last type accepted from a T line of [TYPE]; the F lines that follow add
        /// their fields to that type. The value -1 means no type yet, so F lines are ignored until
        /// a type is added. ReadSymbolTableOfResource resets it at the start of every table.
        /// </summary>
        protected int lastTypeAdded = -1;
        /// <summary>
        /// TCP port taken from the user parameters each time CreateZalveLiaProjectsTree runs.
        /// </summary>
        protected int portNumber;
        /// <summary>
        /// True only while ReloadSymbolTableOfResource runs a read with loading mode 0. During that
        /// read, LoadVarSection keeps going through every variable line instead of stopping or
        /// skipping for lack of a SYSTEM or REGULAR bit. The closing log then reports deleted
        /// leaves instead of the previous variable count.
        /// </summary>
        private bool reloading = false;
        /// <summary>
        /// Copied from the user parameters on each project load. When false, most management OPC
        /// items are not created, LoadVarSection skips names starting with an underscore unless
        /// they are __SYSVA_ names, and CreateStructureVariable drops __STEPPINGINFO and _io_
        /// structures together with all their fields.
        /// </summary>
        protected bool managementVariable = false;
        /// <summary>
        /// Set to 1 when the user parameters ask for single-member locking, 0 otherwise. With 0,
        /// arrays without a physical VA and non-function-block structures with one are marked
        /// isLockedByBlock and get an entry in the resource's LockBlockVaList, and the VAs of their
        /// simple members are collected under that entry.
        /// </summary>
        private int lockSingleMember = 0;
        /// <summary>
        /// Counts the __PHY_ lines whose physical VA was stored on a known I/O variable.
        /// AllIoPhysicalVaGotten compares it with the size of the I/O table, so a SYSTEM-only read
        /// can stop as soon as every I/O variable has its physical VA. It is reset at the start of
        /// every read.
        /// </summary>
        private int isaSymPhysicalParsedCount = 0;
        /// <summary>
        /// Maps a network id (the first IP address, 'RSIaddress' plus the RS485 address, or the RSI
        /// port) to the first config name that used it. It lives as long as the loader, across
        /// projects and failed loads. Outside simulation, a different config with the same id gets
        /// a warning and neither a descriptor nor communication objects of its own.
        /// </summary>
        private readonly Hashtable configListLoaded;
        /// <summary>
        /// Maps each secondary IP address (list index 1 and up) to the project that declared it. A
        /// later config whose first address is one of these is reported as an error, but it is
        /// still loaded.
        /// </summary>
        private readonly Hashtable secondaryIpAddressListLoaded;
        /// <summary>
        /// Maps 'network id,resource number' to 'project-&gt;config-&gt;resource'. A second
        /// resource that produces the same key is logged and not loaded, so no two loaded resources
        /// share both a connection and a resource number.
        /// </summary>
        private readonly Hashtable resourceListLoaded;
        /// <summary>
        ///     ArrayList containing all the types (type of IsaProType) from IXL
        /// </summary>
        protected Hashtable isaProTypeTableList = new Hashtable();
        /// <summary>
        ///     ArrayList containing all the User Function from IXL (strings)
        /// </summary>
        protected ArrayList isaProUserFuncTableList = new ArrayList();
        /// <summary>
        ///     ArrayList containing all the Symbol of Resource from system.xtm (strings)
        /// </summary>
        protected ArrayList isaSymTableList = new ArrayList();
        /// <summary>
        ///     Hashtable containing all the Physical Symbol of Resource from system.xtm (key=string,value=string)
        /// </summary>
        protected Hashtable isaSymPhysicalTableList = new Hashtable();

        /// <summary>
        /// The resource CRC, parsed as hexadecimal from the RESOURCE= line of [MAIN]. It is reset
        /// to 0 at the start of each symbol table read. Right after that read it is handed to the
        /// resource thread (IP networks) or written to the descriptor's ResCRC (RSI networks).
        /// </summary>
        private uint resourceCRC = 0;

        /// <summary>
        /// Branch and leaf counters for the current symbol table read. AddVariableToTree increments
        /// them according to whether AddOrChangeChild added or replaced the item. The last* fields
        /// hold the previous read's values, taken from the descriptor, so that a reload can report
        /// how many leaves disappeared.
        /// </summary>
        private uint addedBranchCount = 0;
        private uint updatedBranchCount = 0;
        private uint addedLeafCount = 0;
        private uint updatedLeafCount = 0;
        private uint lastAddedBranchCount = 0;
        private uint lastUpdatedBranchCount = 0;
        private uint lastAddedLeafCount = 0;
        private uint lastUpdatedLeafCount = 0;

        /// <summary>
        /// Static and shared by every loader. It maps 'network id,resource number' to the Str_rdcc
        /// header from the latest read of that resource's symbol table. A reload replaces the
        /// existing entry rather than adding a second one.
        /// </summary>
        public static Hashtable resourceRdccTable = new Hashtable();
        /// <summary>
        /// User parameters given to the constructor. They decide per load the locking, management
        /// and port behaviour, and they are passed to every thread this class creates.
        /// </summary>
        private readonly ParamContainer myParams;
        /// <summary>
        /// Member counts of the field-position enums, taken by reflection in the constructor. They
        /// bound the comma-walking loops in LoadTypeSection, LoadVarSection and
        /// GetMemoryAndPhysicalVa, so adding a member to one of these enums lets one more
        /// comma-separated field be examined.
        /// </summary>
        private readonly Int32 MaxTypeFieldComma;
        private readonly Int32 MaxVarFieldComma;
        private readonly Int32 MaxComplexFieldComma;
        /// <summary>
        /// Number of IsaVariableIXLSimpleType members. A PLC type code from a T line is cast to
        /// that enum only when it is below this count; otherwise PlcType keeps its default.
        /// </summary>
        private readonly Int32 MaxSimpleTypes;

        /// <summary>
        /// Target type. The value 0 is handled as simulation throughout: .xws files, the loopback
        /// address, no network checks on resources, and a communication thread shared between
        /// configs. For the network configuration file, 2 selects the .xcc name and any value other
        /// than 0 or 2 selects the .xtc name.
        /// </summary>
        private int _targetType;

        /// <summary>
        ///     Used by the ZalveLia OPC DA server for picking a random number between 0 and MaxBound
        /// </summary>
        private static Random theRandomNumberGenerator;

        public string IpNetwork
        {
            get { return ipNetwork; }
            set { ipNetwork = value; }
        }

        /// <summary>
        /// The setter assigns only when the value changes. CreateZalveLiaProjectsTree writes the
        /// backing field directly from its argument, so the project loaded last decides the value
        /// seen by later calls.
        /// </summary>
        public int TargetType
        {
            get { return _targetType; }
            set
            {
                if (_targetType != value)
                {
                    _targetType = value;
                }
            }
        }


        /// <summary>
        ///     Constructor for the Isa5Loader class
        /// </summary>
        /// <param name="aCreator"> Handle to the OPC toolbox Creator </param>
        /// <param name="refreshRate"> Refresh rate for the rsi thread </param>
        /// <param name="theUserParams"></param>
        public Isa5Loader(MyCreator aCreator, int refreshRate, ParamContainer theUserParams)
        {
            TheCreator = aCreator;
            // The refresh rate argument replaces the initializer value of 100. It is passed as the
            // cycle time to every resource, read manager and RSI thread this loader creates.
            threadRefreshRate = refreshRate;
            configListLoaded = new Hashtable();
            resourceListLoaded = new Hashtable();
            secondaryIpAddressListLoaded = new Hashtable();
            // Each new loader replaces this static generator. GetRandomNumber therefore needs at
            // least one loader to have been constructed.
            theRandomNumberGenerator = new Random();
            myParams = theUserParams;
            _targetType = theUserParams.TargetType;

            // The enum types are looked up by full name in this assembly, and Enum.GetValues
            // counts their members; an enum with five members gives MaxTypeFieldComma = 5. If a
            // name ever stopped resolving, GetType would return null and GetValues would throw
            // ArgumentNullException, so construction would fail.
            Type typeToBeTested = Type.GetType("ZalveLia.OPC.DA.IsaProTypeField");

            Array fields = Enum.GetValues(typeToBeTested);

            MaxTypeFieldComma = fields.Length;

            typeToBeTested = Type.GetType("ZalveLia.OPC.DA.IsaProVariableField");

            fields = Enum.GetValues(typeToBeTested);

            MaxVarFieldComma = fields.Length;

            typeToBeTested = Type.GetType("ZalveLia.OPC.DA.IsaProFieldOfComplex");

            fields = Enum.GetValues(typeToBeTested);

            MaxComplexFieldComma = fields.Length;

            typeToBeTested = Type.GetType("ZalveLia.OPC.DA.IsaVariableIXLSimpleType");

            fields = Enum.GetValues(typeToBeTested);

            MaxSimpleTypes = fields.Length;


        }

        /// <summary>
        /// Used by the ZalveLia OPC DA server for picking a random number between 0 and MaxBound
        /// </summary>
        /// <param name="maxBound">The upper bound of the return value</param>
        /// <returns>A random integer number between 0 and maxBound-1</returns>
        public static int GetRandomNumber(int maxBound)
        {
            // Random.Next(maxBound) yields a value from 0 to maxBound - 1. It returns 0 for a
            // bound of 0 and throws ArgumentOutOfRangeException for a negative bound.
            return theRandomNumberGenerator.Next(maxBound);
        }

        public static bool InSameProject(string variable1, string variable2)
        {
            // The project part is the text before the first dot. 'demo.cfg1.res1.x' and
            // 'demo.other' match, while 'demo2.x' does not. An id without a dot makes IndexOf
            // return -1, and Substring then throws ArgumentOutOfRangeException.
            string project1 = variable1.Substring(0, variable1.IndexOf("."));
            string project2 = variable2.Substring(0, variable2.IndexOf("."));
            return (project1 == project2);

        }

        public Object AcquireLock()
        {
            return lockThis;
        }

        /// <summary>
        ///     Create the ZalveLia projects trees
        /// </summary>
        /// <param name="projectPath"> Full path of the top ZalveLia configuration Folder </param>
        /// <param name="theLoadingMode"> SYSTEM/REGULAR/ALL processing for the symbol table</param>
        /// <param name="theTargetType">IXL, XWorkbench or CodeWorkbench</param>
        /// <param name="isMultipleProject">Whether the symbol are prepended with ProjectName.</param>
        /// <returns> False if something goes wrong</returns>
        public bool CreateZalveLiaProjectsTree(string projectPath, UInt32 theLoadingMode, UInt32 theTargetType, bool isMultipleProject)
        {
            var retVal = true;
            // RSI configs are collected per call. Clearing the list here means
            // CreateTheRsiThreads, at the end of this method, creates threads only for the configs
            // this project added.
            this.rsiConfigList.Clear();
            DaAddressSpaceRoot daRoot = (DaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot; // Root for the ZalveLiaDa Server
            // The creator receives the user parameters before any queue or thread for this project
            // exists.
            TheCreator.PersistUserParameters(myParams);
            // Turns the boolean locking option into the 0/1 flag that LoadVarSection tests for
            // arrays and structures.
            if (myParams.LockingSingleMember)
            {
                lockSingleMember = 1;
            }
            else
            {
                lockSingleMember = 0;
            }
            portNumber = myParams.TargetTcpPort;
            managementVariable = myParams.ManagementVariable;
            // The argument overrides the constructor value. Every later choice of file names and
            // simulation handling for this project reads _targetType.
            this._targetType = (int)theTargetType;

            // Forces a trailing separator so that FileInfo treats the folder itself as the
            // directory. For example 'C:\prj\Demo' becomes 'C:\prj\Demo\', and Directory.Name is
            // then 'Demo'. An empty path makes the indexer throw at this check.
            if (projectPath[projectPath.Length - 1] != '\\' && projectPath[projectPath.Length - 1] != '/')
            {
                projectPath = projectPath + "\\";
            }

            FileInfo projectDir = new FileInfo(projectPath);
            String projectName = String.Empty;
            try
            {
                // Directory is null for a path with no parent folder. The resulting
                // NullReferenceException is logged and rethrown to the caller, before any project
                // is registered.
                projectName = projectDir.Directory.Name;
            }
            catch (NullReferenceException)
            {
                Form1.OPCLog.Info("CreateZalveLiaProjectsTree : Invalid project path");
                throw;
            }

            Form1.OPCLog.Info("CreateZalveLiaProjectsTree : Creating tree for project : " + projectName);

            ZalveLiaDaAddressSpaceElement projectRootBranch = null;

            // With several projects, each one gets a lowercase branch under the root and its
            // configs go beneath it. Otherwise projectRootBranch stays null and configs go
            // directly under the root. Later code treats a null branch as the single-project
            // layout, for example in IsMultipleProject.
            if (isMultipleProject)
            {
                projectRootBranch = TheCreator.CreateMyDaAddressSpaceElement();
                projectRootBranch.Name = projectName.ToLowerInvariant();
                projectRootBranch.IoMode = EnumIoMode.NONE;
                projectRootBranch.HasChildren = true;
                projectRootBranch.IsaProjectElement = EnumIsaProjectElement.PROJECT;
                daRoot.AddChild(projectRootBranch);
            }

            Form1.OPCLog.Info("Project's path:" + projectPath);
            string netFilePath = projectPath + "NetworkConf.xtc";
            // The network configuration file depends on the target type: 0 gives NetworkConf.xws,
            // 2 gives NetworkConf.xcc, and any other value NetworkConf.xtc.
            if (theTargetType == 0)
                netFilePath = projectPath + "NetworkConf.xws";
            else if (theTargetType == 2)
                netFilePath = projectPath + "NetworkConf.xcc";

            ProjectDescriptor newProject = new ProjectDescriptor(projectDir, theLoadingMode, theTargetType);
            // The project is registered before loading so that lookups made during loading can see
            // it. Every failure path below removes it again with ForgetProject.
            _myProjects.Add(newProject);
            try
            {
                // Databases at or above this version are read through the .mdb queries. Older ones
                // are read through the network configuration file, which must then exist or the
                // project is dropped.
                ProjectDataBaseVersion version = new ProjectDataBaseVersion("5.30.09");
                // Returns null when the version row cannot be read for any reason. The load then
                // falls back to the network file when one exists, and fails otherwise.
                ProjectDataBaseVersion projectDataBaseVersion = GetProjectVersion(projectPath);
                if (projectDataBaseVersion != null)
                {
                    Form1.OPCLog.Info("Project's Data Base Version : " + projectDataBaseVersion);
                    if (projectDataBaseVersion.CompareTo(version) >= 0)
                    {
                        // If the database lists no resources, this call returns null, but the
                        // project still counts as loaded and the method goes on to create RSI
                        // threads.
                        LoadProjectResourcesFromMDB(newProject, daRoot, projectRootBranch);
                    }
                    else
                    {
                        if (File.Exists(netFilePath) == false)
                        {
                            Form1.OPCLog.Error("Unable to find file:" + netFilePath + ", this project won't be loaded.");
                            ForgetProject(newProject, daRoot, projectRootBranch);
                            return false;
                        }
                        else
                        {
                            // The loader is given this instance and the same RSI parameter table
                            // that this class fills from the database.
                            var loader = new NetworkConfigFileLoader(Form1.OPCLog, myParams, this, (TargetType)_targetType, isaRSIParameterTableList);
                            loader.LoadProjectResourcesFromNetworkConfigFile(newProject, netFilePath, daRoot, projectRootBranch);
                        }
                    }
                }
                else if (File.Exists(netFilePath))
                {
                    // Without a readable database (none in the folder, or no Jet provider, as
                    // under Mono) the resources come from the network configuration file, as for
                    // a database older than 5.30.09.
                    Form1.OPCLog.Warn("Could not read the project data base version, loading the resources from " + netFilePath);
                    // Same network-file path as for an old database, taken here because the
                    // version could not be read at all.
                    var loader = new NetworkConfigFileLoader(Form1.OPCLog, myParams, this, (TargetType)_targetType, isaRSIParameterTableList);
                    loader.LoadProjectResourcesFromNetworkConfigFile(newProject, netFilePath, daRoot, projectRootBranch);
                }
                else
                {
                    Form1.OPCLog.Error("Could not read the project data base version, this project won't be loaded.");
                    ForgetProject(newProject, daRoot, projectRootBranch);
                    return false;
                }
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                retVal = false;
                Form1.OPCLog.Error("Exception in CreateZalveLiaProjectsTree:", e);
                ForgetProject(newProject, daRoot, projectRootBranch);
                OpcCrashDump.CreateMiniDump(ToString() + "1");
                return retVal;
            }

            // Create the thread for each remote IPs:RsiParameter.
            CreateTheRsiThreads(projectName);
            Form1.OPCLog.Info("CreateZalveLiaProjectsTree : Project tree builded");
            return retVal;
        }

        /// <summary>
        /// A project that failed to load is not kept: a later LOAD PROJECT of the same folder
        /// must load it again instead of answering "already loaded".
        /// </summary>
        private void ForgetProject(ProjectDescriptor theProject, DaAddressSpaceRoot theRoot, ZalveLiaDaAddressSpaceElement theProjectBranch)
        {
            // Removes the descriptor and, in multi-project mode, the project branch from the root.
            // With a null branch the tree is left as it is.
            _myProjects.Remove(theProject);
            if (theProjectBranch != null)
            {
                theRoot.RemoveChild(theProjectBranch);
            }
        }

        /// <summary>
        /// Create the ZalveLia projects trees for redundancy capability (supplemental project)
        /// </summary>
        /// <param name="theProjectPath"> Full path of the top ZalveLia configuration Folder </param>
        /// <param name="theLoadingMode"> SYSTEM/REGULAR/ALL processing for the symbol table</param>
        /// <returns> False if something goes wrong</returns>
        public bool LoadProjectTree(FileInfo theProjectPath, uint theLoadingMode, UInt32 theTargetType)
        {
            var projectName = String.Empty;
            try
            {
                // A project is identified by the name of the folder that contains theProjectPath,
                // the same name CreateZalveLiaProjectsTree derives from that folder.
                projectName = theProjectPath.Directory.Name;
            }
            catch (NullReferenceException)
            {
                Form1.OPCLog.Info("CreateZalveLiaProjectsTree : Invalid project path");
                throw;
            }

            bool retVal = true;
            if (_myProjects.Any(x => x.ProjectName == projectName))
            {
                ProjectDescriptor thisProject = _myProjects.Find(x => x.ProjectName == projectName);
                // File names and thread types depend on the target type, so a project that is
                // already loaded can only gain sections; it cannot switch targets.
                if (theTargetType != thisProject.CurrentTargetType)
                {
                    Form1.OPCLog.Info("LoadProjectTree : Cannot change the target type of a project already loaded : " + projectName);
                    return false;
                }
                uint currentLoadedSection = thisProject.CurrentLoadedSections;
                // Section masks use bit 1 for SYSTEM and bit 2 for REGULAR. Example: loaded 1 and
                // requested 3 give difference 2, sections to load 2, and new mask 3. Requesting 1
                // again gives 0 sections to load, so the method returns true at once.
                uint differenceMode = currentLoadedSection ^ theLoadingMode;
                uint sectionToLoadMode = differenceMode & theLoadingMode;
                uint newCurrentLoadedSection = sectionToLoadMode | currentLoadedSection;
                if (sectionToLoadMode == 0)
                {
                    Form1.OPCLog.Info("LoadProjectTree : Project already loaded : " + projectName);
                    return true;
                }
                // Only the missing sections are read, for every resource of every config. The
                // project's mask is updated only if all reads succeeded, so after a failure a
                // later request tries those sections again.
                foreach (var aConfig in thisProject.ConfigurationList)
                {
                    foreach (var aResource in aConfig.ResourceList)
                    {
                        retVal &= ReadSymbolTableOfResource(aResource, sectionToLoadMode);
                    }
                }
                if (retVal)
                    thisProject.CurrentLoadedSections = newCurrentLoadedSection;

            }
            else
            {
                // For a new project the folder path is passed on. This path always uses the
                // multi-project layout, so the project's items sit under a project branch.
                retVal = CreateZalveLiaProjectsTree(theProjectPath.DirectoryName, theLoadingMode, theTargetType, true);
            }

            return retVal;
        }

        /// <summary>
        /// Return the VA list of POU for an unsupported target.
        /// </summary>
        /// <param name="theResNumber">Resource Number</param>
        /// <returns>POU list</returns>
        public Hashtable GetResourcePouListForTarget(UInt32 theResNumber)
        {
            // Returns the table of POU VA to POU name that LoadPOUSection filled for this resource
            // number, or null for a number AddResourceAndConfig never handled.
            if (POUTableListForTarget.ContainsKey(theResNumber))
            {
                return POUTableListForTarget[theResNumber];
            }

            return null;
        }

        public ResourceDescriptor GetResourceDescriptor(string theProjectName, string theConfigName, string theResName)
        {
            ResourceDescriptor thisResourceDescriptor = null;


            // Matching is exact and case-sensitive at each level: project, then config, then
            // resource. The first level without a match leaves the result null.
            if (_myProjects.Any(x => x.ProjectName == theProjectName))
            {
                var thisProject = _myProjects.Find(x => x.ProjectName == theProjectName);

                var allConfigsForProject = thisProject.ConfigurationList;
                if (allConfigsForProject.Any(x => x.ProjectName == theProjectName && x.ConfigName == theConfigName))
                {
                    var thisConfig = allConfigsForProject.Find(x => x.ProjectName == theProjectName && x.ConfigName == theConfigName);
                    var allResourcesForConfig = thisConfig.ResourceList;
                    if (allResourcesForConfig.Any(x => x.ProjectName == theProjectName && x.ConfigName == theConfigName && x.ResName == theResName))
                        thisResourceDescriptor = allResourcesForConfig.Find(x => x.ProjectName == theProjectName && x.ConfigName == theConfigName && x.ResName == theResName);
                }
            }

            return thisResourceDescriptor;

        }

        public ConfigurationDescriptor GetConfigDescriptor(ProjectDescriptor theProjectInfo, string theConfigName)
        {
            ConfigurationDescriptor thisConfigDescriptor = null;

            var allConfigsForProject = theProjectInfo.ConfigurationList;
            // Returns null when the project has no config with this exact name.
            if (allConfigsForProject.Any(x => x.ProjectName == theProjectInfo.ProjectName && x.ConfigName == theConfigName))
                thisConfigDescriptor = allConfigsForProject.Find(x => x.ProjectName == theProjectInfo.ProjectName && x.ConfigName == theConfigName);

            return thisConfigDescriptor;
        }

        /// <summary>
        /// Returns the project's first config, or null when there is none. In simulation, later
        /// configs share this config's communication thread.
        /// </summary>
        public ConfigurationDescriptor GetConfigDescriptorForSimulation(ProjectDescriptor theProjectInfo)
        {
            ConfigurationDescriptor thisConfigDescriptor = null;
            var allConfigsForProject = theProjectInfo.ConfigurationList;
            if (allConfigsForProject.Count >= 1)
                thisConfigDescriptor = allConfigsForProject[0];

            return thisConfigDescriptor;
        }

        public ResourceDescriptor ReloadSymbolTableOfResource(string theProjectName, string theConfigName, string theResName)
        {
            ResourceDescriptor thisResource = null;
            if (_myProjects.Any(x => x.ProjectName == theProjectName))
            {
                thisResource = GetResourceDescriptor(theProjectName, theConfigName, theResName);
                if (thisResource != null)
                {
                    // The VA-to-item and block tables are emptied so that the read below rebuilds
                    // them. Existing tree items are not removed here; they are only marked
                    // unreadable first.
                    thisResource.VariableList.Clear();
                    thisResource.FunctionBlockList.Clear();
                    thisResource.LockBlockVaList.Clear();
                    thisResource.StructBlockVaList.Clear();
                    thisResource.ArrayBlockVaList.Clear();
                    thisResource.BreakInFbVA = 0;

                    var nestedLevel = 0;
                    // Every leaf under the resource becomes unreadable. The re-read passes each of
                    // the new table's entries to AddOrChangeChild, and leaves the new table does
                    // not list keep ReadDisable set.
                    DisableReadOnChildren(thisResource.ResourceBranch, nestedLevel);

                    // Loading mode 0 sets neither SYSTEM nor REGULAR, so only the reloading flag
                    // keeps LoadVarSection from stopping at the first variable. __SYSVA_ variables
                    // are left out, since they load only in SYSTEM mode outside a reload, and only
                    // the __LASTVA line updates MaxVA. The read's result is not checked.
                    reloading = true;
                    ReadSymbolTableOfResource(thisResource, 0);
                    reloading = false;
                }
            }

            return thisResource;
        }

        public void DisableReadOnChildren(ZalveLiaDaAddressSpaceElement theTreeBranch, int nestedLevel)
        {
            // Depth-first walk: branches stay readable and only leaves are disabled. nestedLevel
            // only counts the depth of the current call.
            nestedLevel++;
            var children = theTreeBranch.GetChildren();
            foreach (ZalveLiaDaAddressSpaceElement element in children)
            {
                if (element.HasChildren)
                {
                    DisableReadOnChildren(element, nestedLevel);
                }
                else
                {
                    element.ReadDisable = true;
                }
            }
        }

        public uint GetVaOfSfcVariable(string theSfcVariableName)
        {
            // Returns 0 when this item id was never recorded by CreateStructureVariable for a
            // _STEP_TYPE or _TRANSITION_TYPE structure. The key is the item id exactly as built
            // there.
            UInt32 varVa = 0;
            if (isaProSfcRelatedTableList.ContainsKey(theSfcVariableName))
            {
                varVa = (UInt32)isaProSfcRelatedTableList[theSfcVariableName];
            }
            return varVa;
        }

        /// <summary>
        /// Factory hooks: a subclass can override these to supply other thread types, while the
        /// base versions build the ETCP implementations. This base version passes this rather than
        /// theSymbolsLoader to the thread.
        /// </summary>
        protected virtual IsaComCmgThread AllocateComCmgThread(ResourceDescriptor theResInfo, IsaComList inputListOfRequest, ParamContainer theParams,
                                                                Isa5Loader theSymbolsLoader, string configPassword, EventDescriptorFile theEventDescriptor)
        {
            return new EtcpComCmgThread(theResInfo, inputListOfRequest,
                                        theParams, this, configPassword, theEventDescriptor);
        }

        protected virtual IsaComIxdThread AllocateComIxdThread(IsaComList inputListOfRequest, IsaComCmgThread theConfigCmgThread)
        {
            return new EtcpComIxdThread(inputListOfRequest, theConfigCmgThread);
        }

        protected virtual IsaComResThread AllocateComResThread(ResourceDescriptor theResInfo, ReadRequestList inputReadRequest, IsaComList inputRequest,
                                                            ReadRequestCache outputReadAnswer, LockCache outputLockList, int minClientRefreshRate,
                                                            UInt32 rdcc, Boolean isBigEndian, IsaComCmgThread theConfigCmgThread, ParamContainer theParams,
                                                            Isa5Loader theSymbolsLoader)
        {
            return new EtcpComResThread(theResInfo, inputReadRequest, inputRequest,
                                        outputReadAnswer, outputLockList, minClientRefreshRate, rdcc, isBigEndian, theConfigCmgThread, theParams, theSymbolsLoader);

        }

        /// <summary>
        /// AddResourceAndConfig casts the result to IsaEtcpReadManagerThread, so an override must
        /// return that type or a subclass of it.
        /// </summary>
        protected virtual IsaComThread AllocateComReadManagerThread(MyCreator aCreator, ResourceDescriptor theResInfo, IsaComList inputListOfReadVar,
                                                    IsaComList inputListOfOthersRequest,
                                                    Int32 theClientCycleTime, Boolean targetIsMemLarge, IsaComCmgThread theConfigCmgThread,
                                                    ParamContainer theParams, Isa5Loader theSymbolsLoader, ReadRequestCache theReadRequestCache,
                                                    LockCache theLockCache, ReadRequestList theOutReadRequestQueue, IsaComResThread theIsaComResThread)
        {
            return new IsaEtcpReadManagerThread(aCreator, theResInfo, inputListOfReadVar, inputListOfOthersRequest,
                                        theClientCycleTime, targetIsMemLarge, theConfigCmgThread, theParams, theSymbolsLoader,
                                        theReadRequestCache, theLockCache, theOutReadRequestQueue, theIsaComResThread);
        }

        public ZalveLiaDaAddressSpaceElement AddManagementVariable(String name, String typeOfVariable, ZalveLiaDaAddressSpaceElement daParent,
                                                                      EnumAccessRights varAccessRights, Boolean varPolled, Boolean commElement)
        {

            // Management items are created directly rather than through TheCreator. The name is
            // lowercased, so 'TARGET ALIVE' becomes the child 'target alive'.
            var daChild = new ZalveLiaDaAddressSpaceElement();
            daChild.Name = name.ToLowerInvariant();
            daChild.IsaProjectElement = EnumIsaProjectElement.RESOURCE_MANAGEMENT;
            daChild.IsaTargetResNb = daParent.IsaTargetResNb;
            daChild.CommElement = commElement;

            // The item inherits its parent's resource number and network. On IP networks it copies
            // the target IP; on other networks it copies the RSI parameter and RSI address,
            // matching how the parent is addressed.
            daChild.IsaNetwork = daParent.IsaNetwork;
            if (IsaOpcServer.myParams.IsAnIpNetwork(daChild.IsaNetwork))
            {
                daChild.IsaTargetIp = daParent.IsaTargetIp;
            }
            else
            {
                daChild.IsaRSIParameter = daParent.IsaRSIParameter;
                daChild.IsaTargetRsiAddress = daParent.IsaTargetRsiAddress;
            }
            // Access rights, poll or report mode, and the .NET data type are set from the type
            // string before the item is attached to its parent.
            InitFieldManagementVariable(daChild, varAccessRights, varPolled, typeOfVariable);

            daParent.AddChild(daChild);
            return daChild;
        }

        /// <summary>
        ///     Return a list of all the resources of the project
        /// </summary>
        /// <param name="projectPath">path to the project directory</param>
        /// <returns>list of the resources</returns>
        public virtual List<ResourceDescriptor> GetAllResources(String projectPath)
        {
            // Returns one descriptor per resource of every configuration, ordered by config name
            // and then resource name. If an error interrupts the read, it returns whatever was
            // read before the error.
            var resources = new List<ResourceDescriptor>(); // List to be return
            try
            {
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                try
                {
                    // The left join to [Code for resource] keeps resources that have no code row.
                    // Their RefTypeCode is NULL, and the conversion below then leaves code type 1.
                    string sql = "SELECT Configurations.Name, Resources.Name, Resources.ResourceNb, Target.Name, [Code for resource].RefTypeCode ";
                    sql += "FROM (Configurations INNER JOIN Target ON Configurations.RefTarget = Target.RefTarget) INNER JOIN (Resources LEFT JOIN [Code for resource] ON Resources.RefResource = [Code for resource].RefResource) ON Configurations.RefConfiguration = Resources.RefConfiguration ";
                    sql += "ORDER BY Configurations.Name, Resources.Name;";

                    var cmd = new OleDbCommand(sql, theConnection);

                    theConnection.Open();

                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (!aReader.IsDBNull(0))
                        {
                            // Defaults are set first and the columns are read in order. A failing
                            // conversion keeps the defaults for that field and every field after
                            // it, and the descriptor is still added, with a warning.
                            var rd = new ResourceDescriptor();
                            rd.NetworkName = "Unknown";
                            rd.NetworkInstanceName = "Unknown";
                            rd.ConfigName = "Unknown";
                            rd.ResName = "Unknown";
                            rd.TargetName = "Unknown";
                            rd.ResNumber = 1;
                            rd.TargetCodeType = 1;
                            try
                            {
                                // Column names that occur in two joined tables are addressed with
                                // their table prefix, as the provider reports them; unique names
                                // such as ResourceNb are used bare.
                                rd.ConfigName = aReader["Configurations.Name"].ToString();
                                rd.ResName = aReader["Resources.Name"].ToString();
                                rd.TargetName = aReader["Target.Name"].ToString();
                                // A NULL column gives an empty string, which Convert rejects with
                                // FormatException; the handler just below catches it.
                                rd.ResNumber = Convert.ToUInt16(aReader["ResourceNb"].ToString());
                                rd.TargetCodeType = Convert.ToInt32(aReader["RefTypeCode"].ToString());
                            }
                            catch (OutOfMemoryException)
                            {
                                throw;
                            }
                            catch (Exception)
                            {
                                Form1.OPCLog.Warn("GetAllResources : MDB file has some missing values");
                            }
                            resources.Add(rd);
                        }
                        else
                        {
                            // A NULL config name ends the read and returns the descriptors
                            // gathered so far; the finally block still closes the connection.
                            Form1.OPCLog.Error("GetAllResources : Could not read RefNet value");
                            return resources;
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetAllResources : OleDbException : ", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetAllResources : InvalidCastException : ", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                // ArgumentException comes from GetMdbConnection, which has already logged it, so
                // it is swallowed here. Any other error is logged with a mini dump, and the list
                // read so far is returned.
                Form1.OPCLog.Error("GetAllResources : Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "17");
            }

            return resources;
        }

        public virtual List<ResourceDescriptor> GetAllResourcesWithConnections(String projectPath)
        {
            // The inner joins require a connection, network, target and code row, so only
            // connected resources appear, one row per network connection of each. Rows whose
            // IsWorkbenchNetwork text is not 'TRUE' in some letter case are dropped.
            var resources = new List<ResourceDescriptor>(); // List to be return
            try
            {
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                try
                {
                    string sql = "SELECT Configurations.Name, Resources.Name, Network.Name, Resources.ResourceNb, Target.Name, [DPM Network].IsWorkbenchNetwork, [DPM Network].Name, [Code for resource].RefTypeCode ";
                    sql += "FROM (((Network INNER JOIN ((Connections INNER JOIN Configurations ON Connections.RefConfiguration = Configurations.RefConfiguration) INNER JOIN [DPM Network] ON Connections.RefDPMNetwork = [DPM Network].RefDPMNetwork) ON Network.RefNet = [DPM Network].RefNet) INNER JOIN Target ON Configurations.RefTarget = Target.RefTarget) ";
                    sql += "INNER JOIN Resources ON Configurations.RefConfiguration = Resources.RefConfiguration) INNER JOIN [Code for resource] ON Resources.RefResource = [Code for resource].RefResource ";
                    sql += "ORDER BY Configurations.Name, Resources.Name;";

                    var cmd = new OleDbCommand(sql, theConnection);

                    theConnection.Open();

                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (!aReader.IsDBNull(0))
                        {
                            var rd = new ResourceDescriptor();
                            // The flag is compared as text after upper-casing, so 'True', 'true'
                            // and 'TRUE' are all accepted.
                            string wbFlag = aReader["IsWorkbenchNetwork"].ToString();
                            wbFlag = wbFlag.ToUpper();
                            if (wbFlag == "TRUE")
                            {
                                rd.NetworkName = aReader["Network.Name"].ToString();
                                rd.NetworkInstanceName = aReader["DPM Network.Name"].ToString();
                                rd.ConfigName = aReader["Configurations.Name"].ToString();
                                rd.ResName = aReader["Resources.Name"].ToString();
                                rd.TargetName = aReader["Target.Name"].ToString();
                                // Conversion errors are not caught per row here. A FormatException
                                // skips the inner handlers, reaches the generic handler, and the
                                // rows read before it are returned.
                                rd.ResNumber = Convert.ToUInt16(aReader["ResourceNb"].ToString());
                                rd.TargetCodeType = Convert.ToInt32(aReader["RefTypeCode"].ToString());
                                resources.Add(rd);
                            }
                        }
                        else
                        {
                            Form1.OPCLog.Error("GetAllResourcesWithConnections : Could not read RefNet value");
                            return resources;
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetAllResourcesWithConnections : OleDbException : ", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetAllResourcesWithConnections : InvalidCastException : ", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetAllResourcesWithConnections : Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "16");
            }

            return resources;
        }

        public virtual List<String> GetFailoverIpAddresses(String projectPath, String netName, String configurationName)
        {
            //retrieve the primary and secondary failover ip addresses of the configuration
            var ipAddresses = new List<String>(); // List to be return
            // Values and parameter names are gathered in two parallel lists so they can be sorted
            // into primary and secondary slots once reading is done.
            var ipAddressesToBeFilter = new List<String>();
            var connectParam = new List<String>();
            var orderedIP = new string[2];
            try
            {
                // Embedded NUL characters are removed before the name is bound as a query
                // parameter.
                if (netName.Contains("\0"))
                {
                    //replace bad caracters from netname
                    netName = netName.Replace("\0", "");
                }
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                try
                {
                    string sql =
                        "SELECT Network.Name, [DPM Network].Name, Connections.RefConfiguration, ConnectPara.Name, [Instance of ConnectPara].Value, [Instance of ConnectPara].Order, ConnectPara.RefConnectPara, Configurations.Name ";
                    sql +=
                        "FROM ((((Network INNER JOIN [DPM Network] ON Network.RefNet = [DPM Network].RefNet) INNER JOIN Connections ON [DPM Network].RefDPMNetwork = Connections.RefDPMNetwork) INNER JOIN ConnectPara ON Network.RefNet = ConnectPara.RefNet) INNER JOIN [Instance of ConnectPara] ON (Connections.RefConnection = [Instance of ConnectPara].RefConnection) AND (ConnectPara.RefConnectPara = [Instance of ConnectPara].RefConnectPara)) INNER JOIN Configurations ON Connections.RefConfiguration = Configurations.RefConfiguration ";
                    // The WHERE clause joins its two conditions with OR, and the loop below keeps
                    // only rows whose Configurations.Name equals configurationName.
                    sql += "WHERE (((Network.Name)= ?) AND ((ConnectPara.Name)=\"FailoverPrimaryIP\") AND ((Configurations.Name)= ?)) OR (((ConnectPara.Name)=\"FailoverSecondaryIP\")) ";
                    sql += "ORDER BY Network.Name, [DPM Network].Name;";
                    var cmd = new OleDbCommand(sql, theConnection);
                    // OLE DB binds ? placeholders by position, not by name, so the AddWithValue
                    // calls must follow the order of the placeholders in the SQL.
                    cmd.Parameters.AddWithValue("?", netName);
                    cmd.Parameters.AddWithValue("?", configurationName);
                    theConnection.Open();
                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (!aReader.IsDBNull(0))
                        {
                            object ipValue = aReader["Value"];
                            object ipName = aReader["ConnectPara.Name"];
                            string ipConfigName = (string)aReader["Configurations.Name"];
                            // Only rows of the requested configuration are kept, with value and
                            // parameter name appended in step.
                            if (ipConfigName == configurationName)
                            {
                                ipAddressesToBeFilter.Add(ipValue.ToString());
                                connectParam.Add(ipName.ToString());
                            }
                        }
                        else
                        {
                            Form1.OPCLog.Error("GetFailoverIpAddresses : Could not read RefNet value");
                            return ipAddresses;
                        }
                    }
                    // The counter pairs each parameter name with its value. FailoverPrimaryIP goes
                    // to slot 0 and any other name to slot 1, and a later row with the same name
                    // overwrites an earlier one.
                    int counter = 0;
                    foreach (string param in connectParam)
                    {
                        if (param == "FailoverPrimaryIP")
                        {
                            orderedIP[0] = ipAddressesToBeFilter[counter];
                        }
                        else
                        {
                            orderedIP[1] = ipAddressesToBeFilter[counter];
                        }
                        counter++;
                    }
                    // Two entries are always appended once reading completes, primary first. A
                    // slot that no row filled stays null, and AddResourceAndConfig skips null
                    // entries when recording secondary addresses.
                    ipAddresses.Add(orderedIP[0]);
                    ipAddresses.Add(orderedIP[1]);
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetFailoverIpAddresses : OleDbException : ", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetFailoverIpAddresses : InvalidCastException : ", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
                //Possible cause : The database MDB file is corrupt
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetFailoverIpAddresses : Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "15");
            }
            return ipAddresses;
        }

        public virtual Boolean GetFailoverFlag(String projectPath, String netName, String configurationName)
        {
            //retrieve the failover flag of the configuration
            Boolean retVal = false;
            try
            {
                if (netName.Contains("\0"))
                {
                    //replace bad caracters from netname
                    netName = netName.Replace("\0", "");
                }
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                try
                {
                    string sql =
                        "SELECT Network.Name, [DPM Network].Name, Connections.RefConfiguration, ConnectPara.Name, [Instance of ConnectPara].Value, [Instance of ConnectPara].Order, ConnectPara.RefConnectPara, Configurations.Name ";
                    sql +=
                        "FROM ((Network INNER JOIN (([Instance of ConnectPara] INNER JOIN Connections ON [Instance of ConnectPara].RefConnection = Connections.RefConnection) INNER JOIN [DPM Network] ON Connections.RefDPMNetwork = [DPM Network].RefDPMNetwork) ON Network.RefNet = [DPM Network].RefNet) INNER JOIN ConnectPara ON ([Instance of ConnectPara].RefConnectPara = ConnectPara.RefConnectPara) AND (Network.RefNet = ConnectPara.RefNet)) INNER JOIN Configurations ON Connections.RefConfiguration = Configurations.RefConfiguration ";
                    sql += "WHERE Network.Name= ? AND ((ConnectPara.Name)= \"EnableFailover\") AND Configurations.Name= ? ORDER BY Network.Name, [DPM Network].Name, [Instance of ConnectPara].Order, ConnectPara.RefConnectPara;";
                    var cmd = new OleDbCommand(sql, theConnection);
                    cmd.Parameters.AddWithValue("?", netName);
                    cmd.Parameters.AddWithValue("?", configurationName);
                    theConnection.Open();
                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (!aReader.IsDBNull(0))
                        {
                            object redundancyFlag = aReader["Value"];
                            // Only 'true' or 'TRUE' count, so a value of 'True' leaves the flag
                            // false. One matching row set to true makes the whole result true,
                            // whatever the other rows hold.
                            if (redundancyFlag.ToString() == "true" || redundancyFlag.ToString() == "TRUE")
                            {
                                retVal = true;
                            }
                        }
                        else
                        {
                            Form1.OPCLog.Error("GetFailoverFlag : Could not read RefNet value");
                            return false;
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetFailoverFlag : OleDbException : ", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetFailoverFlag : InvalidCastException : ", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
                //Possible cause : The database MDB file is corrupt
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetFailoverFlag : Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "14");
            }
            return retVal;
        }

        public virtual UInt16 GetRsiAddress(String projectPath, String netName, String configurationName)
        {
            UInt16 rsiAddress = 0;
            try
            {
                if (netName.Contains("\0"))
                {
                    //replace bad caracters from netname
                    netName = netName.Replace("\0", "");
                }
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                try
                {
                    // The query text comes from GetNetworkQueryString, which a subclass can
                    // override, with rows ordered by the parameter Order column.
                    string sql = GetNetworkQueryString(netName, configurationName);
                    var cmd = new OleDbCommand(sql, theConnection);
                    theConnection.Open();
                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (!aReader.IsDBNull(0))
                        {
                            string paraName = aReader["ConnectPara.Name"].ToString();
                            string paraValue = aReader["Value"].ToString();

                            if (paraName == "RSIAddress")
                            {
                                // With several RSIAddress rows the last one wins. A value that is
                                // not numeric or lies outside 0 to 65535 throws from Convert and
                                // reaches the generic handler, leaving 0 or the earlier value.
                                rsiAddress = Convert.ToUInt16(paraValue);
                            }
                        }
                        else
                        {
                            Form1.OPCLog.Error("GetRsiAddress : Could not read RefNet value");
                            return rsiAddress;
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetRsiAddress : OleDbException : ", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetRsiAddress : InvalidCastException : ", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
                //Possible cause : The database MDB file is corrupt
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetRsiAddress : Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "13");
            }
            return rsiAddress;
        }

        /// <summary>
        ///     Return a list of all the IP address currently used in the project
        /// </summary>
        /// <param name="projectPath">path to the project directory</param>
        /// <returns>list of the IP address</returns>
        public virtual List<String> GetIpAddresses(String projectPath, String netName, String configurationName)
        {
            var ipAddresses = new List<String>(); // List to be return
            try
            {
                if (netName.Contains("\0"))
                {
                    //replace bad caracters from netname
                    netName = netName.Replace("\0", "");
                }
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                try
                {
                    string sql = GetNetworkQueryString(netName, configurationName);
                    var cmd = new OleDbCommand(sql, theConnection);
                    theConnection.Open();
                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (!aReader.IsDBNull(0))
                        {
                            string paraName = aReader["ConnectPara.Name"].ToString();
                            string paraValue = aReader["Value"].ToString();
                            // Any parameter whose name contains 'IP' but not 'Failover' is a
                            // candidate, so several IP parameters yield several addresses in query
                            // order. The first address becomes the connection address used
                            // everywhere else.
                            if (paraName.Contains("IP") && !paraName.Contains("Failover"))
                            {
                                IPAddress ip;
                                // IPAddress.TryParse decides which values are kept. An empty value
                                // is skipped silently; any other text that does not parse is
                                // logged and skipped.
                                if (IPAddress.TryParse(paraValue, out ip))
                                {
                                    ipAddresses.Add(paraValue);
                                }
                                else if (String.IsNullOrEmpty(paraValue) == false)
                                {
                                    Form1.OPCLog.Error("GetNetworkInstances : Invalid IP address found: " + paraValue);
                                }
                            }
                        }
                        else
                        {
                            Form1.OPCLog.Error("GetNetworkInstances : Could not read RefNet value");
                            return ipAddresses;
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetNetworkInstances : OleDbException : ", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetNetworkInstances : InvalidCastException : ", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
                //Possible cause : The database MDB file is corrupt
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetNetworkInstances : Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "12");
            }
            return ipAddresses;
        }

        private UInt32 GetPouParamValue(string pouLine, int commaCountToSkip)
        {
            var varValue = (UInt32)0;

            // Returns the number after the commaCountToSkip-th comma, up to the next comma or the
            // end of the line. For 'P3=MYFB,F,0,1,672', a count of 3 gives 1 and a count of 4
            // gives 672. If there is no such comma the result is 0.
            int theIndex = GetIndexOfCountedComma(pouLine, commaCountToSkip);

            if (theIndex > 0)
            {
                var tempString = pouLine.Substring(theIndex + 1);
                int nextCommaIndex = GetIndexOfCountedComma(tempString, 1);
                if (nextCommaIndex > 0)
                {
                    string tempString2 = tempString.Substring(0, nextCommaIndex);
                    // Decimal conversion. A non-numeric field throws FormatException, which ends
                    // the whole symbol table read in ReadSymbolTableOfResource.
                    varValue = Convert.ToUInt32(tempString2);
                }
                else
                {
                    varValue = Convert.ToUInt32(tempString);
                }
            }

            return varValue;
        }

        private int GetIndexOfCountedComma(string theString, int theCommaCount)
        {
            int retval = -1;
            int position = 0;
            int count = theCommaCount;

            // Counts commas from the start and returns the index of the theCommaCount-th one, or
            // -1 when there are fewer. For 'a,b,c', a count of 2 returns 3. A count of 0 or less
            // also returns -1, because the count steps past 0 without matching.
            do
            {
                position = theString.IndexOf(',', position);
                if (position != -1)
                {
                    count--;
                    if (count == 0)
                        retval = position;
                    position++;
                }
            }
            while (position != -1 && count > 0);

            return retval;
        }

        /// <summary>
        ///     Open the ZalveLia project and start to create/update the OPC tree
        ///     <returns>the list of loaded resources, null if none was found</returns>
        /// </summary>
        private List<ResourceDescriptor> LoadProjectResourcesFromMDB(ProjectDescriptor theProjectInfo, DaAddressSpaceRoot daRoot, ZalveLiaDaAddressSpaceElement theProjectRootBranch)
        {

            // Resources finally kept for this project, filled from theFirstPass and then sorted.
            var theResources = new ArrayList(); // List of all the resources for the project
            // Maps resource number to the chosen descriptor. Each resource number is kept once, so
            // a resource that can be reached through several networks is loaded through only one
            // of them.
            var theFirstPass = new Hashtable();
            //Clear RSI parameters list
            isaRSIParameterTableList.Clear();
            var retVal = new List<ResourceDescriptor>();

            // GetAllResources lists every resource, while GetAllResourcesWithConnections lists
            // only those on a workbench network, one row per network.
            var allResourcesInProject = GetAllResources(theProjectInfo.ProjectPath);
            var allResourcesWithConx = GetAllResourcesWithConnections(theProjectInfo.ProjectPath);
            var orderedResourcesWithConx = new List<ResourceDescriptor>();

            bool _workDone;
            // Builds the working list. For each resource, every connected row is kept; a resource
            // without one is kept with the 'Unknown' network from GetAllResources. Rows are
            // matched by resource number.
            foreach (var resInProject in allResourcesInProject)
            {
                _workDone = false;
                foreach (var resWithConx in allResourcesWithConx)
                {
                    if (resWithConx.ResNumber == resInProject.ResNumber)
                    {
                        _workDone = true;
                        orderedResourcesWithConx.Add(resWithConx);
                    }
                }
                if (_workDone == false)
                {
                    orderedResourcesWithConx.Add(resInProject);
                }
            }

            // With no resource at all the load ends with null, which CreateZalveLiaProjectsTree
            // does not treat as a failure.
            if (orderedResourcesWithConx.Count == 0)
            {
                Form1.OPCLog.Error("LoadProjectResources: No resource found in project");
                return null;
            }

            foreach (ResourceDescriptor aResource in orderedResourcesWithConx)
            {
                Boolean conflictResFlag = false;
                // A second row with an already chosen number is a conflict. Which row wins is
                // decided below, separately for each kind of network.
                if (theFirstPass.Contains(aResource.ResNumber))
                {
                    conflictResFlag = true;
                    Form1.OPCLog.Warn(aResource.ResName + " of " + aResource.ConfigName + " is connected to more than one network, will use for download the network : " + IsaOpcServer.myParams.DownloadNetwork);
                }

                // In simulation, the first row for each resource number is taken, and no network,
                // address or port check is made.
                if (_targetType == 0)
                {
                    if (conflictResFlag == false)
                    {
                        theFirstPass.Add(aResource.ResNumber, aResource);
                    }

                }
                else
                {
                    // On IP networks, addresses come from the failover parameters when failover is
                    // enabled for the config, and otherwise from every plain IP parameter.
                    if (IsaOpcServer.myParams.IsAnIpNetwork(aResource.NetworkName))
                    {
                        //ETCP CASE
                        //**************
                        //Create all IP address list (support for failover)
                        var isFailover = GetFailoverFlag(theProjectInfo.ProjectPath, aResource.NetworkName, aResource.ConfigName);
                        if (isFailover == true)
                        {
                            aResource.IpAddresses = GetFailoverIpAddresses(theProjectInfo.ProjectPath,
                                                                    aResource.NetworkName, aResource.ConfigName);
                            //Treat that special case that project is multiple-enabled (i.e. Failover enabled by default)
                            aResource.IsFailoverProject = true;
                        }
                        else
                        {
                            aResource.IpAddresses = GetIpAddresses(theProjectInfo.ProjectPath,
                                                                    aResource.NetworkName, aResource.ConfigName);
                        }

                        // Checks run in order: no address, then an address already used by a
                        // chosen resource of another config, then the conflict case. Only a
                        // resource passing the first two is added or replaces the earlier row.
                        if (aResource.IpAddresses.Count == 0)
                        {
                            Form1.OPCLog.Error("No IP address found for: " + aResource.ResName + " of " + aResource.ConfigName +
                                               ", it will not be loaded");
                        }
                        else if (IsDuplicateIpAddresses(aResource.IpAddresses, aResource.ConfigName, theFirstPass))
                        {
                            Form1.OPCLog.Error("Duplicate IP address found for: " + aResource.ResName + " of " + aResource.ConfigName +
                                               ", it will not be loaded");
                        }
                        else if (conflictResFlag)
                        {
                            // On a conflict, the later row replaces the chosen one only when its
                            // network name equals the configured download network (ordinal
                            // CompareTo of 0); otherwise the first row stays.
                            if (IsaOpcServer.myParams.DownloadNetwork.CompareTo(aResource.NetworkName) == 0)
                            {
                                ResourceDescriptor oldAResource = (ResourceDescriptor)theFirstPass[aResource.ResNumber];
                                Form1.OPCLog.Warn("Substituting " + oldAResource.ResName + " of " + oldAResource.ConfigName +
                                                  " network from : " + oldAResource.NetworkName + " to : " + aResource.NetworkName);
                                theFirstPass[aResource.ResNumber] = aResource;
                            }
                        }
                        else
                        {
                            theFirstPass.Add(aResource.ResNumber, aResource);
                        }
                    }
                    else if (aResource.NetworkName.StartsWith("ISARSI", StringComparison.OrdinalIgnoreCase) ||
                             aResource.NetworkName.StartsWith("RS485", StringComparison.OrdinalIgnoreCase))
                    {
                        //RSI and RS485 CASE
                        //**********************

                        //Get all the Rsi parameters
                        aResource.RsiParameter = GetRsiParameters(theProjectInfo.ProjectPath, aResource.NetworkName,
                                                                    aResource.NetworkInstanceName, aResource.ConfigName);

                        // A baud rate below 300 is only logged. The resource is still considered,
                        // and CreateTheRsiThreads may later reject its port settings.
                        if (aResource.RsiParameter.baudrate < 300)
                        {
                            Form1.OPCLog.Info("An ISARSI connection exist in the compiled file but the parameter of the connection is corrupted. Baudrate = " + aResource.RsiParameter.baudrate);
                        }

                        // RS485 resources also need their RSI address, which AddResourceAndConfig
                        // uses to build their network id, for example 'RSIaddress3'.
                        if (aResource.NetworkName.StartsWith("RS485", StringComparison.OrdinalIgnoreCase))
                        {
                            //Get RsiAddress
                            aResource.TargetRsiAddress = GetRsiAddress(theProjectInfo.ProjectPath, aResource.NetworkName, aResource.ConfigName);
                        }

                        // Parameters are stored once per network instance name, so the first
                        // resource seen for an instance decides them.
                        if (!isaRSIParameterTableList.ContainsKey(aResource.NetworkInstanceName))
                        {
                            isaRSIParameterTableList.Add(aResource.NetworkInstanceName, aResource.RsiParameter);
                        }

                        // For RSI the conflict check comes before the duplicate-port check, the
                        // reverse of the IP order, so a conflicting row is never tested for port
                        // clashes.
                        if (conflictResFlag)
                        {
                            if (IsaOpcServer.myParams.DownloadNetwork.CompareTo(aResource.NetworkName) == 0)
                            {
                                ResourceDescriptor oldAResource = (ResourceDescriptor)theFirstPass[aResource.ResNumber];
                                Form1.OPCLog.Warn("Substituting " + oldAResource.ResName + " of " + oldAResource.ConfigName +
                                                  " network from : " + oldAResource.NetworkName + " to : " + aResource.NetworkName);
                                theFirstPass[aResource.ResNumber] = aResource;
                            }
                        }
                        else if (IsDuplicateRsiComPort(aResource, theFirstPass))
                        {
                            Form1.OPCLog.Error("Duplicate ISARSI COM ports found for :" + aResource.ResName + " of " + aResource.ConfigName +
                                               ", it will not be loaded");
                        }
                        else
                        {
                            theFirstPass.Add(aResource.ResNumber, aResource);
                        }
                    }
                    else
                    {
                        // Any other network name leaves the resource out and logs its number.
                        Form1.OPCLog.Error("Resource : " + aResource.ResNumber + " has an unknown network");
                    }
                }
            }

            var ks = theFirstPass.Keys;

            // The keys are boxed ResNumber values, so this unboxing cast to ushort relies on
            // ResNumber being a ushort.
            foreach (ushort aKey in ks)
            {
                theResources.Add(theFirstPass[aKey]);
            }

            //sort the list in case there are multiple resources with IP redundancy
            theResources.Sort();

            // One event descriptor file per project load, in the user's culture. It is shared by
            // every config CMG thread created below.
            var newEvents = new EventDescriptorFile(myParams.CultureCode);


            foreach (ResourceDescriptor aResource in theResources)
            {
                var thisNetwork = aResource.NetworkName;
                // Only IP, ISARSI and RS485 resources, or any resource in simulation, are added,
                // the same kinds the first pass could accept.
                if (IsaOpcServer.myParams.IsAnIpNetwork(thisNetwork) || thisNetwork.StartsWith("ISARSI", StringComparison.OrdinalIgnoreCase) || thisNetwork.StartsWith("RS485", StringComparison.OrdinalIgnoreCase) || _targetType == 0)
                {
                    // A non-null project branch means the multi-project layout. In that layout
                    // LoadSymbolComplementFile also prefixes complement names with the project
                    // name.
                    aResource.IsMultipleProject = (theProjectRootBranch != null);
                    // The symbol table path is
                    // <project>\<config>\<resource>\<resource>_SymbolsDebug plus an extension, for
                    // example 'Demo\Cfg1\Res1\Res1_SymbolsDebug.xtc' for a resource with TIC code.
                    var symbolTableBasePath = theProjectInfo.ProjectPath + "\\" + aResource.ConfigName + "\\" +
                                              aResource.ResName + "\\" + aResource.ResName;
                    var symbolIxlPath = symbolTableBasePath + "_SymbolsDebug.xws";
                    var symbolCwPath = symbolTableBasePath + "_SymbolsDebug.xcc";
                    var symbolTableFilePath = symbolTableBasePath + "_SymbolsDebug.xtc";
                    
                    // Simulation uses .xws, a resource with code type 2 uses .xcc, and all others
                    // use .xtc. AddResourceAndConfig makes the same choice for the path it stores
                    // on the descriptor.
                    if (_targetType == 0)
                        symbolTableFilePath = symbolIxlPath;
                    else if (aResource.TargetCodeType == 2)
                        symbolTableFilePath = symbolCwPath;

                    // A missing symbol table is only logged. The resource is still added;
                    // ReadSymbolTableOfResource then returns false for it, and its branch has no
                    // variables.
                    if (File.Exists(symbolTableFilePath) == false)
                    {
                        Form1.OPCLog.Error("No symbol table found for resource : " + aResource.ResName +
                                           ", this resource will not be considered, symbol table file : " + symbolTableFilePath);
                    }

                    // maxDuplicateInRequestList is 1 for every queue created on this path.
                    AddResourceAndConfig(theProjectInfo, aResource, daRoot, theProjectRootBranch, 1, theResources, newEvents);
                    retVal.Add(aResource);
                }
            }


            Form1.OPCLog.Debug("CreateZalveLiaProjectsTree Done, all OPC item created in OPC Tree");

            return retVal;
        }

        /// <summary>
        ///     Load the complementary symbol table file that contains the symbol name used in typVA command
        /// </summary>
        /// <param name="theResInfo"> resource number</param>
        /// <param name="theSymbols"> HashTable containing all the read symbols</param>
        /// <returns> False if something goes wrong</returns>
        private bool LoadSymbolComplementFile(ResourceDescriptor theResInfo, Hashtable theSymbols)
        {
            StreamReader symReader;
            string varLine = "BadFood";
            string varItemId = "BadFood";
            string varType = "BadFood";
            string varVa = "BadFood";

            // Lines have the form 'key=item id,hex VA,type'. For 'S1=cfg1.res1.fb.x,1A,DINT' the
            // item is 'cfg1.res1.fb.x' (prefixed with the project name in multi-project mode), the
            // VA is 0x1A and the type name is 'DINT'. Lines without '=' are skipped.
            if (File.Exists(theResInfo.ComplementSymbolPath) == false)
            {
                Form1.OPCLog.Info("LoadSymbolComplementFile : File not found : " + theResInfo.ComplementSymbolPath);
                return false;
            }
            try
            {
                symReader = File.OpenText(theResInfo.ComplementSymbolPath);
                varLine = symReader.ReadLine();
                while (varLine != null)
                {
                    //Get '=' index
                    if (varLine.Contains("=") == false)
                    {
                        varLine = symReader.ReadLine();
                        continue;
                    }

                    //Construct the item-id shade
                    varItemId = varLine.Remove(0, varLine.IndexOf("=") + 1);
                    // The item id ends at the first comma after '=', but the VA and type are cut
                    // from the whole line, so the text before '=' must not contain a comma.
                    varItemId = varItemId.Remove(varItemId.IndexOf(","));

                    //Get the Va
                    varVa = varLine.Remove(0, varLine.IndexOf(",") + 1);
                    varVa = varVa.Remove(varVa.IndexOf(","));

                    //Get the Type
                    varType = varLine.Remove(0, varLine.IndexOf(",") + 1);
                    varType = varType.Remove(0, varType.IndexOf(",") + 1);

                    //Create the genuine OPC item
                    var daChild = new ZalveLiaDaAddressSpaceElement();
                    if (theResInfo.IsMultipleProject)
                    {
                        daChild.Name = theResInfo.ProjectName.ToLowerInvariant() + "." + varItemId.ToLowerInvariant();
                    }
                    else
                    {
                        daChild.Name = varItemId.ToLowerInvariant();
                    }
                    // The VA is hexadecimal. 'FFFFFFFF' gives UInt32.MaxValue, which
                    // SubstituteSymbolData treats as an indirect read.
                    daChild.IsaVarVa = Convert.ToUInt32(varVa, 16);
                    daChild.IsaVarMemory = EnumIsaVarMemory.INTERNAL;
                    daChild.IsaVarObjectType = new IsaProType();
                    daChild.IsaVarObjectType.Name = varType;
                    // Names must be unique. Hashtable.Add throws on a repeated name, and the
                    // handler below then empties the whole table, so no substitution happens for
                    // this resource.
                    theSymbols.Add(daChild.Name, daChild);

                    varLine = symReader.ReadLine();
                }
                symReader.Close();
                return true;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception /* if something goes wrong */ )
            {
                Form1.OPCLog.Error("LoadSymbolComplementFile : Exception : " + theResInfo.ComplementSymbolPath);
                // A partly read table is cleared, so substitution works from either all entries or
                // none.
                theSymbols.Clear();
                OpcCrashDump.CreateMiniDump(ToString() + "2");
                return false;
            }
        }

        /// <summary>
        ///     Add a resource and its configuration to the tree and to the configuration
        /// </summary>
        /// <param name="theResourceInfo"> Resource descriptor</param>
        /// <param name="daRoot"> Address space root</param>
        /// <returns></returns>
        internal void AddResourceAndConfig(ProjectDescriptor theProjectInfo, ResourceDescriptor theResourceInfo, DaAddressSpaceRoot daRoot,
                                                ZalveLiaDaAddressSpaceElement theProjectRootBranch, int maxDuplicateInRequestList,
                                                ArrayList allResourcesInProject, EventDescriptorFile theEventDescriptor)
        {
            // Simulation mirrors _targetType 0 and changes the network, the address and thread
            // sharing below.
            bool isSimulation = (_targetType == 0);

            // POU VA tables are keyed by resource number alone and are created only once, so later
            // reads for the same number add to the existing table.
            if (POUTableListForTarget.ContainsKey((UInt32)theResourceInfo.ResNumber) == false)
            {
                var newPouTable = new Hashtable();
                POUTableListForTarget.Add((UInt32)theResourceInfo.ResNumber, newPouTable);
            }

            // In simulation the resource uses the download network on the loopback address. The
            // first address is replaced, or a one-entry list is created when there is no address.
            if (isSimulation)
            {
                theResourceInfo.NetworkName = myParams.DownloadNetwork;
                var theIpAddress = "127.0.0.1";
                if (theResourceInfo.IpAddresses.Count > 0)
                {
                    theResourceInfo.IpAddresses[0] = theIpAddress;
                }
                else
                {
                    var newIpList = new List<string>();
                    newIpList.Add(theIpAddress);
                    theResourceInfo.IpAddresses = newIpList;
                }
            }

            String theNetworkId;
            // The network id identifies the physical connection: the first IP address;
            // 'RSIaddress' plus the RSI address for RS485, for example 'RSIaddress3'; otherwise
            // the RSI port name, such as 'COM1'.
            if (IsaOpcServer.myParams.IsAnIpNetwork(theResourceInfo.NetworkName))
            {
                theNetworkId = theResourceInfo.IpAddresses[0];
            }
            else if (theResourceInfo.NetworkName.Contains("RS485"))
            {
                theNetworkId = "RSIaddress" + theResourceInfo.TargetRsiAddress;
            }
            else
            {
                theNetworkId = theResourceInfo.RsiParameter.port;
            }

            // Combined with the resource number, for example 'COM1,2', this key guards against two
            // resources on one connection with the same number.
            String resourceUniqueIdentifier = theNetworkId + "," + theResourceInfo.ResNumber;

            // A readable name, for example 'Demo->Cfg1->Res1', stored in resourceListLoaded for
            // the refusal message.
            String newResUniqueName = theProjectInfo.ProjectName + "->" + theResourceInfo.ConfigName +
                                      "->" + theResourceInfo.ResName;
            ZalveLiaDaAddressSpaceElement daConfigRoot = null;
            ArrayList childrenArray = null;

            // Configs sit under the project branch in multi-project mode and under the root
            // otherwise.
            if (theProjectRootBranch != null)
            {
                childrenArray = theProjectRootBranch.GetChildren();
            }
            else
            {
                childrenArray = daRoot.GetChildren();
            }

            bool configExisted = false;
            // An existing config branch with the same name, ignoring case, means an earlier
            // resource of this config already created the branch and its communication objects.
            foreach (ZalveLiaDaAddressSpaceElement configChild in childrenArray)
            {
                if (String.Equals(configChild.Name, theResourceInfo.ConfigName, StringComparison.OrdinalIgnoreCase))
                {
                    configExisted = true;
                    daConfigRoot = configChild;
                    break;
                }
            }

            // These database lookups run for every resource, even when the config already exists.
            // isaProSysPOUTableList is replaced each time; LoadVarSection and
            // CreateStructureVariable use it to recognise function block types.
            var configPassword = GetConfigPassword(theResourceInfo.ConfigName, theProjectInfo.ProjectPath);
            var configIsBigEndian = GetTargetEndian(theResourceInfo.ConfigName, theProjectInfo.ProjectPath, theResourceInfo.TargetName);
            var configIsMemoryLarge = GetTargetMemoryModel(theResourceInfo.ConfigName, theProjectInfo.ProjectPath, theResourceInfo.TargetName);
            isaProSysPOUTableList = GetListOfSystemPOU(theResourceInfo.ConfigName, theProjectInfo.ProjectPath);

            ZalveLiaDaAddressSpaceElement daManagementConfig = null;
            ConfigurationDescriptor theConfigDescriptor = null;

            if (configExisted == false)
            {
                Boolean configAlreadyCreated = false;
                // If a different config already owns this network id, configAlreadyCreated is set.
                // The branch is still added, but outside simulation no descriptor and no CMG
                // thread are made for it. The warning is not logged for simulation or RS485.
                if ((configListLoaded.Contains(theNetworkId))
                    && (!String.Equals((string)configListLoaded[theNetworkId], theResourceInfo.ConfigName, StringComparison.OrdinalIgnoreCase)))
                {
                    configAlreadyCreated = true;
                    if ((!isSimulation) && (!theResourceInfo.NetworkName.Contains("RS485")))
                    {
                        Form1.OPCLog.Warn("    Config with same network parameters already exists in project=" + configListLoaded[theNetworkId]
                                          + ", this config will be loaded: name=" + theResourceInfo.ConfigName + ", project=" + theProjectInfo.ProjectName + " but communication problems can occurs");
                    }
                }

                // These checks only warn: a secondary address reused as a first address, secondary
                // addresses already used as network ids, and duplicates within this resource's own
                // list. None of them stops the load.
                if (secondaryIpAddressListLoaded.Contains(theNetworkId))
                {
                    Form1.OPCLog.Error("    Config IP address[0] already used as secondary address=" + configListLoaded[theNetworkId]
                                       + ", this config will be loaded: name=" + theResourceInfo.ConfigName + ", project=" + theProjectInfo.ProjectName + " but communication problems can occurs.");
                }
                for (int i = 1; i < theResourceInfo.IpAddresses.Count; i++)
                {
                    if ((theResourceInfo.IpAddresses[i] != null) && configListLoaded.Contains(theResourceInfo.IpAddresses[i]))
                    {
                        Form1.OPCLog.Error("    IP address[" + i + "] already used as network address=" + configListLoaded[theNetworkId]
                                       + ", this config will be loaded: name=" + theResourceInfo.ConfigName + ", project=" + theProjectInfo.ProjectName + " but communication problems can occurs.");
                    }
                }

                if (IsaOpcServer.myParams.IsAnIpNetwork(theResourceInfo.NetworkName))
                {
                    for (int i = 1; i < theResourceInfo.IpAddresses.Count; i++)
                    {
                        if (String.Equals(theResourceInfo.IpAddresses[0], theResourceInfo.IpAddresses[i], StringComparison.OrdinalIgnoreCase))
                        {
                            Form1.OPCLog.Warn("    IP address[" + i + "] same as IP address[0]=" + configListLoaded[theNetworkId]
                                           + ", this config will be loaded: name=" + theResourceInfo.ConfigName + ", project=" + theProjectInfo.ProjectName + " but communication problems can occurs.");
                        }
                    }
                }

                // The config branch is added before the network bookkeeping so that the management
                // branch and the resources can hang under it.
                AddConfigurationBranch(theResourceInfo, theProjectRootBranch, daRoot, ref daConfigRoot);
                // The first config to use a network id keeps it.
                if (configListLoaded.Contains(theNetworkId) == false)
                {
                    configListLoaded.Add(theNetworkId, theResourceInfo.ConfigName);
                }

                // Non-empty secondary addresses are recorded once, keyed by address.
                for (int i = 1; i < theResourceInfo.IpAddresses.Count; i++)
                {
                    String ipAddr = theResourceInfo.IpAddresses[i];
                    if ((ipAddr != null) && (secondaryIpAddressListLoaded.Contains(ipAddr) == false) && (ipAddr.Length > 0))
                    {
                        secondaryIpAddressListLoaded.Add(ipAddr, theProjectInfo.ProjectName);
                    }
                }

                // Only the first config on a network id gets a descriptor and communication
                // objects. IP configs get a CMG and an IXD queue and thread; RSI configs get an
                // RsiConfig, whose queues receive their thread in CreateTheRsiThreads.
                if (configAlreadyCreated == false)
                {
                    theConfigDescriptor = new ConfigurationDescriptor(theProjectInfo.ProjectName, theResourceInfo.ConfigName);
                    if (IsaOpcServer.myParams.IsAnIpNetwork(theResourceInfo.NetworkName))
                    {
                        //Instantiate the configuration CMG/IXD tasks io queues
                        var theComCmgInputList = new IsaComList(theResourceInfo.IpAddresses[0], 4095u, maxDuplicateInRequestList);
                        // The queue and the thread are linked in both directions: the descriptor
                        // and the queue hold the thread, and the thread receives the queue.
                        var theComCmgThread = AllocateComCmgThread(theResourceInfo, theComCmgInputList, myParams, this, configPassword, theEventDescriptor);
                        theConfigDescriptor.CommThread = theComCmgThread;
                        theComCmgInputList.SetCommThread(theComCmgThread);

                        var theComIxdInputList = new IsaComList(theResourceInfo.IpAddresses[0], 4094u, maxDuplicateInRequestList);
                        // The IXD thread is built on top of the config's CMG thread.
                        var theComIxdThread = AllocateComIxdThread(theComIxdInputList, theComCmgThread);
                        theComIxdInputList.SetCommThread(theComIxdThread);

                        // The creator keeps both pairs. Resources on this IP address later find
                        // the CMG thread through GetETCPCmgThreadFromIPaddress.
                        TheCreator.PersistETCPCmgIxdQueueSyncAndThread(theComCmgInputList, theComCmgThread, theComIxdInputList, theComIxdThread);
                    }
                    else
                    {
                        // For RSI, the config carries target name, password and byte order. Its
                        // read-manager and other-request queues are keyed by port and RSI address.
                        var thisRsiConfig = new RsiConfig(theResourceInfo.TargetName, theProjectInfo.ProjectName, theResourceInfo.ConfigName, configPassword, configIsBigEndian);
                        thisRsiConfig.MyRsiReadManagerQueue = new IsaComList(theResourceInfo.RsiParameter.port, theResourceInfo.TargetRsiAddress, 0, maxDuplicateInRequestList);
                        thisRsiConfig.MyRsiOtherRequestQueue = new IsaComList(theResourceInfo.RsiParameter.port, theResourceInfo.TargetRsiAddress, 0, maxDuplicateInRequestList);
                        thisRsiConfig.TargetRsiAddress = theResourceInfo.TargetRsiAddress;
                        thisRsiConfig.RsiParameter = theResourceInfo.RsiParameter;
                        // Entries in rsiConfigList are matched to resources by RSI address and
                        // port further down, and CreateTheRsiThreads turns them into threads.
                        rsiConfigList.Add(thisRsiConfig);
                    }

                    theProjectInfo.AddConfiguration(theConfigDescriptor);
                }
                else if (isSimulation)
                {
                    theConfigDescriptor = new ConfigurationDescriptor(theProjectInfo.ProjectName, theResourceInfo.ConfigName);
                    ConfigurationDescriptor aConfigInfo = GetConfigDescriptorForSimulation(theProjectInfo);
                    theConfigDescriptor.CommThread = aConfigInfo.CommThread;
                    theProjectInfo.AddConfiguration(theConfigDescriptor);
                }

                if (daConfigRoot != null)
                {
                    // The config management branch is created here but filled only at the end of
                    // the method, after the resource is handled.
                    AddConfigManagementBranch(daConfigRoot, ref daManagementConfig);
                }
            }
            else
            {
                //Since the config already exist, find its configuration descriptor
                theConfigDescriptor = GetConfigDescriptor(theProjectInfo, theResourceInfo.ConfigName);
            }

            Boolean resourceExisted = false;
            ZalveLiaDaAddressSpaceElement daZalveLiaResource = null;

            // Resources are matched by name, ignoring case, under the config branch.
            childrenArray = daConfigRoot.GetChildren();
            foreach (ZalveLiaDaAddressSpaceElement resChild in childrenArray)
            {
                if ((string.Compare(resChild.Name, theResourceInfo.ResName, StringComparison.OrdinalIgnoreCase)) == 0)
                {
                    resourceExisted = true;
                    daZalveLiaResource = resChild;
                    break;
                }
            }

            if (resourceExisted == false)
            {
                // The connection key is claimed before the read, so a second resource with the
                // same connection and number is refused even if this read fails.
                if (resourceListLoaded.Contains(resourceUniqueIdentifier) == false)
                {
                    resourceListLoaded.Add(resourceUniqueIdentifier, newResUniqueName);
                    var symbolTableFilePath = theProjectInfo.ProjectPath + "\\" + theResourceInfo.ConfigName + "\\" + theResourceInfo.ResName + "\\" + theResourceInfo.ResName;

                    var symbolTableIxlFilePath = symbolTableFilePath + "_SymbolsDebug.xws";
                    var symbolTableCwFilePath = symbolTableFilePath + "_SymbolsDebug.xcc";
                    var symbolComplementCwFilePath = symbolTableFilePath + "_SymbolsComplement.ttc";
                    var symbolComplementIxlFilePath = symbolTableFilePath + "_SymbolsComplement.tws";
                    symbolTableFilePath = symbolTableFilePath + "_SymbolsDebug.xtc";

                    // Simulation reads the .xws table and the .tws complement. Other targets use
                    // .xcc for code type 2 and .xtc otherwise, always with the .ttc complement.
                    if (isSimulation)
                    {
                        symbolTableFilePath = symbolTableIxlFilePath;
                        symbolComplementCwFilePath = symbolComplementIxlFilePath;

                    }
                    else if (theResourceInfo.TargetCodeType == 2)
                    {
                        symbolTableFilePath = symbolTableCwFilePath;
                    }

                    // The directly represented variable branch is created first.
                    // AddResourceManagementSubBranch tests daDRVariable's network, and this first
                    // call assigns the new branch into daDRVariable through the ref before that
                    // test runs.
                    AddResourceBranch(theResourceInfo, daConfigRoot, ref daZalveLiaResource);
                    if (daZalveLiaResource != null)
                    {
                        AddResourceManagementSubBranch("directly represented variables", daZalveLiaResource, ref daDRVariable);
                    }
                    if (daZalveLiaResource != null)
                    {
                        AddResourceManagementSubBranch("resource management", daZalveLiaResource, ref daResourceManagement);
                    }

                    // The descriptor must hold its paths, network id and branches before
                    // ReadSymbolTableOfResource runs, because that method reads all of them from
                    // the descriptor.
                    theResourceInfo.ResourceBranch = daZalveLiaResource;
                    theResourceInfo.ProjectPath = theProjectInfo.ProjectPath;
                    theResourceInfo.ProjectName = theProjectInfo.ProjectName;
                    theResourceInfo.SymbolTablePath = symbolTableFilePath;
                    theResourceInfo.ComplementSymbolPath = symbolComplementCwFilePath;
                    theResourceInfo.ResCommId = theNetworkId;
                    theResourceInfo.ResourceBranch = daZalveLiaResource;
                    theResourceInfo.ResourceManagementBranch = daResourceManagement;
                    theResourceInfo.ResourceDRVBranch = daDRVariable;

                    try
                    {
                        // The read covers the sections already marked as loaded for the project. A
                        // failure is logged with a mini dump, and the resource is still set up
                        // below.
                        ReadSymbolTableOfResource(theResourceInfo, theProjectInfo.CurrentLoadedSections);
                    }
                    catch (OutOfMemoryException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        Form1.OPCLog.Error("Exception in ReadSymbolTableOfResource, SymbolTable=" + symbolTableFilePath + ", resource=" + daZalveLiaResource.Name + "Exception=", e);
                        OpcCrashDump.CreateMiniDump(ToString() + "3");
                    }

                    if (daResourceManagement != null)
                    {
                        // Resource management items are added after the symbol read, which may
                        // already have put __STEPPINGINFO under that branch.
                        AddResourceManagementChildren(daResourceManagement);
                    }
                    // POU VAs that LoadPOUSection gathered for this resource number, possibly
                    // across earlier reads.
                    var thisPouList = POUTableListForTarget[(UInt32)theResourceInfo.ResNumber];

                    //Add a variable for each POU that is on this resource
                    if (managementVariable)
                    {
                        // Each POU gets a lowercase branch named after it, holding a 'pou
                        // management' branch with a 'pou info' item whose IsaResPouNb is the POU
                        // VA. The keys are UInt32, as LoadPOUSection stores them, so the cast
                        // holds.
                        foreach (object pouVa in thisPouList.Keys)
                        {
                            var varValue = (string)thisPouList[pouVa];
                            varValue = varValue.ToLower();
                            ZalveLiaDaAddressSpaceElement newBranch = null;
                            AddResourceManagementSubBranch(varValue, daZalveLiaResource, ref newBranch);

                            ZalveLiaDaAddressSpaceElement pouSubBranch = null;
                            AddResourceManagementSubBranch("pou management", newBranch, ref pouSubBranch);

                            ZalveLiaDaAddressSpaceElement newVariable = AddManagementVariable("POU INFO", "STRING", pouSubBranch,
                                                                         EnumAccessRights.READWRITEABLE, true, true);
                            newVariable.IsaResPouNb = (UInt32)pouVa;
                        }
                    }

                    //Create the IO queue for the configured resource (IP case)
                    if (IsaOpcServer.myParams.IsAnIpNetwork(theResourceInfo.NetworkName))
                    {
                        var theComResInputList = new IsaComList(theResourceInfo.IpAddresses[0], (uint)theResourceInfo.ResNumber, maxDuplicateInRequestList);
                        var theComReadVarInputList = new IsaComList(theResourceInfo.IpAddresses[0], (uint)theResourceInfo.ResNumber,
                                                                     maxDuplicateInRequestList);

                        // The CMG thread is found by the first address, so it is the thread
                        // created for the first config that used this address.
                        var theComCmgThread = TheCreator.GetETCPCmgThreadFromIPaddress(theResourceInfo.IpAddresses[0]);

                        var inputReadRequest = new ReadRequestList(theResourceInfo.ResNumber);
                        var outputReadAnswer = new ReadRequestCache();
                        var outputLockList = new LockCache();

                        // The resource thread receives the CRC just parsed from this resource's
                        // symbol table.
                        var theComResThread = AllocateComResThread(theResourceInfo, inputReadRequest, theComResInputList, outputReadAnswer,
                                                                    outputLockList, threadRefreshRate, resourceCRC, configIsBigEndian, theComCmgThread, myParams, this);


                        theResourceInfo.CommThread = theComResThread;
                        // The read manager is given the read-variable queue, the resource queue as
                        // its other-request queue, and the same caches and request list as the
                        // resource thread.
                        var theReaderThread = (IsaEtcpReadManagerThread)AllocateComReadManagerThread(TheCreator, theResourceInfo, theComReadVarInputList, theComResInputList, threadRefreshRate,
                                                                configIsMemoryLarge, theComCmgThread, myParams, this, outputReadAnswer, outputLockList, inputReadRequest, theComResThread);

                        // Only the read-variable queue is linked to a thread here, and the creator
                        // stores that pair.
                        theComReadVarInputList.SetCommThread(theReaderThread);
                        //Persist the reader/resource thread with their InputDataList

                        TheCreator.PersistETCPResourceManagerThread(theReaderThread, theComReadVarInputList);
                    }
                    else
                    {
                        //Create the IO queue for the configured resource (RSI case)
                        var newResource = new ResourceDescriptor();
                        newResource = theResourceInfo;
                        newResource.ResCRC = resourceCRC;
                        Boolean found = false;
                        // The owning RsiConfig is the one with the same RSI address and the same
                        // port (compared ignoring case). Byte order and memory model are refreshed
                        // from this resource.
                        foreach (RsiConfig anRsiConfig in rsiConfigList)
                        {
                            //Check RSI address and port to see if this configuration was previously instanced
                            if ((anRsiConfig.TargetRsiAddress == daZalveLiaResource.IsaTargetRsiAddress) &&
                                (String.Equals(anRsiConfig.RsiParameter.port, daZalveLiaResource.IsaRSIParameter.port, StringComparison.OrdinalIgnoreCase)))
                            {
                                anRsiConfig.ResourceList.Add(newResource);
                                anRsiConfig.TargetIsBigEndian = configIsBigEndian;
                                anRsiConfig.TargetIsMemoryLarge = configIsMemoryLarge;
                                found = true;
                                break;
                            }
                        }
                        // No match means the config never got an RsiConfig, for example because
                        // another config already owned its network id. The resource is logged and
                        // gets no RSI thread.
                        if (!found)
                        {
                            Form1.OPCLog.Error("Internal error : Unable to find resource in RSI config list, R:" + theResourceInfo.ResNumber);
                        }
                    }

                    // The resource joins its config descriptor last, after its threads exist.
                    theConfigDescriptor.AddResource(theResourceInfo);

                }
                else
                {
                    Form1.OPCLog.Error("Resource: " + newResUniqueName + " not loaded. Another resource have the same connection: " +
                                       resourceListLoaded[resourceUniqueIdentifier]);
                }
            }
            else
            {
                // A resource branch of the same name already under this config is only logged,
                // with its address or port.
                if (IsaOpcServer.myParams.IsAnIpNetwork(theResourceInfo.NetworkName))
                {
                    Form1.OPCLog.Error("    Resource already exist:" + daZalveLiaResource.Name + ", IP:" +
                                  theResourceInfo.IpAddresses[0] + ", ResNumber" +
                                  theResourceInfo.ResNumber);
                }
                else
                {
                    Form1.OPCLog.Error("    Resource already exist:" + daZalveLiaResource.Name + ", PORT:" +
                  theResourceInfo.RsiParameter.port + ", ResNumber" +
                  theResourceInfo.ResNumber);
                }

            }

            // Config management items are added once, after the first resource of a new config has
            // been handled.
            if (configExisted == false)
            {
                if (daManagementConfig != null)
                {
                    AddConfigManagementChildren(daManagementConfig);
                }
            }

        }

        /// <summary>
        ///     Add the ZalveLia config branch to the OPC tree
        ///     One config branch has a unique IP address or RSI port and contains all the resources using this IP address/RSI port
        /// </summary>
        /// <param name="aConfigResource"> Instance of resource (IP and resource number) </param>
        /// <param name="parentBranchProject"></param>
        /// <param name="parentBranchRoot"></param>
        /// <param name="daZalveLiaConfig"> branch representing the ZalveLia config </param>
        private void AddConfigurationBranch(ResourceDescriptor aConfigResource, ZalveLiaDaAddressSpaceElement parentBranchProject, DaAddressSpaceRoot parentBranchRoot, ref ZalveLiaDaAddressSpaceElement daZalveLiaConfig)
        {
            // The ref parameter works as an output: the new branch replaces whatever the caller
            // held.
            daZalveLiaConfig = TheCreator.CreateMyDaAddressSpaceElement();
            daZalveLiaConfig.Name = aConfigResource.ConfigName.ToLowerInvariant();
            daZalveLiaConfig.IoMode = EnumIoMode.NONE;
            daZalveLiaConfig.IsaProjectElement = EnumIsaProjectElement.CONFIG;
            daZalveLiaConfig.HasChildren = true;
            daZalveLiaConfig.IsaNetwork = aConfigResource.NetworkName;
            // IP configs record their first address, and RSI configs their parameters and RSI
            // address; the management items below copy these.
            if (IsaOpcServer.myParams.IsAnIpNetwork(aConfigResource.NetworkName))
            {
#pragma warning disable 612,618
                daZalveLiaConfig.IsaTargetIp = aConfigResource.IpAddresses[0];
#pragma warning restore 612,618
            }
            else
            {
                daZalveLiaConfig.IsaRSIParameter = aConfigResource.RsiParameter;
                daZalveLiaConfig.IsaTargetRsiAddress = aConfigResource.TargetRsiAddress;
            }
            // The config goes under the project branch in multi-project mode and under the root
            // otherwise.
            if (parentBranchProject != null)
            {
                parentBranchProject.AddChild(daZalveLiaConfig);
            }
            else if (parentBranchRoot != null)
            {
                parentBranchRoot.AddChild(daZalveLiaConfig);
            }
        }

        /// <summary>
        ///     Add the ZalveLia resource branch to the OPC tree
        /// </summary>
        /// <param name="aConfigResource"> Instance of resource</param>
        /// <param name="parentBranch"></param>
        /// <param name="daZalveLiaResource"> branch representing the ZalveLia resource </param>
        private void AddResourceBranch(ResourceDescriptor aConfigResource, ZalveLiaDaAddressSpaceElement parentBranch, ref ZalveLiaDaAddressSpaceElement daZalveLiaResource)
        {
            daZalveLiaResource = TheCreator.CreateMyDaAddressSpaceElement();
            daZalveLiaResource.Name = aConfigResource.ResName.ToLowerInvariant();
            daZalveLiaResource.IoMode = EnumIoMode.NONE;
            daZalveLiaResource.HasChildren = true;
            daZalveLiaResource.IsaProjectElement = EnumIsaProjectElement.RESOURCE;

            // The IP is cleared first and then set from the first address when there is one. The
            // RSI fields are copied whatever the network, so the items below can copy either kind.
            daZalveLiaResource.IsaTargetIp = "";
#pragma warning disable 612,618
            if (aConfigResource.IpAddresses.Count > 0)
                daZalveLiaResource.IsaTargetIp = aConfigResource.IpAddresses[0];
#pragma warning restore 612,618

            daZalveLiaResource.IsaRSIParameter = aConfigResource.RsiParameter;
            daZalveLiaResource.IsaTargetRsiAddress = aConfigResource.TargetRsiAddress;
            daZalveLiaResource.IsaTargetResNb = aConfigResource.ResNumber;
            daZalveLiaResource.IsaNetwork = aConfigResource.NetworkName;

            parentBranch.AddChild(daZalveLiaResource);
        }

        /// <summary>
        ///     Add the ZalveLia config management branch to the OPC tree
        ///     One resource management branch is created for each branch IP/PORT.
        /// </summary>
        /// <param name="theConfigElement"> Instance of a config for which the configuration management will be instancied </param>
        /// <param name="daConfigManagement"> branch representing the configuration management</param>
        private void AddConfigManagementBranch(ZalveLiaDaAddressSpaceElement theConfigElement, ref ZalveLiaDaAddressSpaceElement daConfigManagement)
        {
            // One management branch per config branch, addressed the same way as the config.
            daConfigManagement = TheCreator.CreateMyDaAddressSpaceElement();
            daConfigManagement.Name = "config management";
            daConfigManagement.IoMode = EnumIoMode.NONE;
            daConfigManagement.HasChildren = true;
            daConfigManagement.IsaProjectElement = EnumIsaProjectElement.RESOURCE_MANAGEMENT;
            daConfigManagement.IsaNetwork = theConfigElement.IsaNetwork;
            if (IsaOpcServer.myParams.IsAnIpNetwork(daConfigManagement.IsaNetwork))
            {
#pragma warning disable 612,618
                daConfigManagement.IsaTargetIp = theConfigElement.IsaTargetIp;
#pragma warning restore 612,618
            }
            else
            {
                daConfigManagement.IsaRSIParameter = theConfigElement.IsaRSIParameter;
                daConfigManagement.IsaTargetRsiAddress = theConfigElement.IsaTargetRsiAddress;
            }
            theConfigElement.AddChild(daConfigManagement);
        }

        /// <summary>
        ///     Add the variable to the ZalveLia config management branch of the OPC tree
        /// </summary>
        /// <param name="daConfigManagement"> Instance of config management </param>
        private void AddConfigManagementChildren(ZalveLiaDaAddressSpaceElement daConfigManagement)
        {
            // Without management variables, only ENABLE REDUNDANCY and CONNECT TO SECONDARY IP
            // ADDRESS are created. The first boolean chooses polled (true) or report mode; the
            // second sets CommElement.
            if (managementVariable)
            {
                AddManagementVariable("TARGET ALIVE", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("IS SIMULATOR", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("TARGET RDCC", "UDINT", daConfigManagement, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("Is Target Password Protected", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET ACTIVE RESOURCE LIST", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET STORED RESOURCE LIST", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET SYSTEM EVENTS", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("CREATE RESOURCE", "UINT", daConfigManagement, EnumAccessRights.READWRITEABLE,
                                      false, true);
                AddManagementVariable("Fault Reset", "UINT", daConfigManagement, EnumAccessRights.READWRITEABLE,
                                      false, true);
                AddManagementVariable("Get Fault List", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE,
                                      true, true);
                AddManagementVariable("KILL RESOURCE", "UINT", daConfigManagement, EnumAccessRights.READWRITEABLE,
                                      false, true);
                AddManagementVariable("REMOVE RESOURCE", "UINT", daConfigManagement, EnumAccessRights.READWRITEABLE,
                                      false, true);
                AddManagementVariable("CLEAN STORAGE", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("RECONNECT", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("DOWNLOAD USER FILES", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE,
                                      false, true);
                AddManagementVariable("DOWNLOAD ROUTING TABLE", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE,
                                      false, true);
                AddManagementVariable("ENTER PASSWORD", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("CHANGE PASSWORD", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("CUSTOM COMMAND", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                // 'UINT32' matches none of the type strings in InitFieldManagementVariable, so
                // these items keep the element's default data type.
                AddManagementVariable("GET CUSTOM COMMAND SERVER STATE", "UINT32", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET CUSTOM COMMAND RETURN CODE", "UINT32", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET CUSTOM COMMAND RETURN CODE STRING", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Get CMG Restricted Access", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("Release CMG Restricted Access", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("Get IXD Restricted Access", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("Release IXD Restricted Access", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("UPLOAD TARGET", "STRING", daConfigManagement, EnumAccessRights.READWRITEABLE, false, true);
            }
            // Created in every mode, with or without management variables.
            AddManagementVariable("ENABLE REDUNDANCY", "BOOL", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
            AddManagementVariable("CONNECT TO SECONDARY IP ADDRESS", "UINT", daConfigManagement, EnumAccessRights.READWRITEABLE, true, true);
        }

        /// <summary>
        ///     Add the subbranch to the ZalveLia resource management branch of the OPC tree
        /// </summary>
        /// <param name="theSubBranchName">      Name of the sub branch to be created</param>
        /// <param name="theResourceManagementBranch"> Instance of resource management branch </param>
        /// <param name="daCreatedBranch">       Created branch containing the management function</param>
        private void AddResourceManagementSubBranch(string theSubBranchName, ZalveLiaDaAddressSpaceElement theResourceManagementBranch, ref ZalveLiaDaAddressSpaceElement daCreatedBranch)
        {
            // The created branch replaces the caller's variable through the ref, as in the other
            // branch builders.
            daCreatedBranch = TheCreator.CreateMyDaAddressSpaceElement();
            daCreatedBranch.Name = theSubBranchName;
            daCreatedBranch.IoMode = EnumIoMode.NONE;
            daCreatedBranch.HasChildren = true;
            daCreatedBranch.IsaProjectElement = EnumIsaProjectElement.RESOURCE_MANAGEMENT;
            daCreatedBranch.IsaTargetResNb = theResourceManagementBranch.IsaTargetResNb;
            daCreatedBranch.IsaNetwork = theResourceManagementBranch.IsaNetwork;
            // The IP/RSI test reads daDRVariable rather than the parent, so daDRVariable must
            // already hold the current resource's branch. AddResourceAndConfig ensures this by
            // creating that branch first.
            if (IsaOpcServer.myParams.IsAnIpNetwork(daDRVariable.IsaNetwork))
            {
#pragma warning disable 612,618
                daCreatedBranch.IsaTargetIp = theResourceManagementBranch.IsaTargetIp;
#pragma warning restore 612,618
            }
            else
            {
                daCreatedBranch.IsaRSIParameter = theResourceManagementBranch.IsaRSIParameter;
                daCreatedBranch.IsaTargetRsiAddress = theResourceManagementBranch.IsaTargetRsiAddress;
            }
            theResourceManagementBranch.AddChild(daCreatedBranch);
        }

        /// <summary>
        ///     Add the variable to the ZalveLia resource management branch of the OPC tree
        /// </summary>
        /// <param name="daResourceManagement"> Instance of resource management branch </param>
        private void AddResourceManagementChildren(ZalveLiaDaAddressSpaceElement daResourceManagement)
        {
            ZalveLiaDaAddressSpaceElement daMgrDiagnostics = null;
            ZalveLiaDaAddressSpaceElement daMgrDSafety = null;
            ZalveLiaDaAddressSpaceElement daMgrSecurity = null;

            // The diagnostics branch and its nine counters always exist; the safety and security
            // branches exist only with management variables.
            AddResourceManagementSubBranch("diagnostics", daResourceManagement, ref daMgrDiagnostics);
            AddManagementVariable("request-response AVG (ms)", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("request-response MAX (ms)", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("request-response MIN(ms)", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("User messages / minute", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("Read Processing Capacity (%)", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("Communication Usage (%)", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("Scheduled reads / minute", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("Maximum messages / minute", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            AddManagementVariable("Read Queue Overflow (%)", "DINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            if (managementVariable)
            {
                AddManagementVariable("INFO2", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("RESOURCE CRC MISMATCH", "BOOL", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("COMMAND STATUS", "SINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET CALL STACK", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET LAST RESOURCE IXL ERROR", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET BREAKPOINT LIST", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET LOCK LIST", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("DOWNLOADING RESOURCE FILE", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("DOWNLOADING RESOURCE PERCENTAGE", "REAL", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("DOWNLOADING PROJECT FILE", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("DOWNLOADING PROJECT PERCENTAGE", "REAL", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("GET RESOURCE CAPABILITIES", "DINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Compilation Date", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("Compilation CRC", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("Compilation Version", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("Running Date", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Running Project", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Running CRC", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Running Version", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Stored Date", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Stored CRC", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Stored Version", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("GET POU INFO BY NUMBER", "STRING", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, true);

                AddResourceManagementSubBranch("safety", daResourceManagement, ref daMgrDSafety);
                AddManagementVariable("LOAD SYMBOLS", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, false);
                AddManagementVariable("RUNNING STATUS", "SINT", daMgrDSafety, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("OFF-LINE DOWNLOAD", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("OFF-LINE DOWNLOAD AND SAVE", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("ON-LINE CHANGE-CONFIGURE", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("ON-LINE CHANGE-CONFIGURE AND SAVE", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("ON-LINE CHANGE DOWNLOAD FOR AGREEMENT", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("ON-LINE CHANGE GET AGREEMENT", "UDINT", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, false);
                AddManagementVariable("ON-LINE CHANGE ACCEPT", "BOOL", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("ON-LINE CHANGE ACCEPT AND SAVE", "BOOL", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("SAVE RESOURCE CODE", "UDINT", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("OFF-LINE UPLOAD-CONFIGURE", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("HOT-RESTART FREEZE", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("HOT-RESTART RESTORE", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("RESTORE", "BOOL", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("SET BREAK-POINT", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("FORCE SFC TRANSITION", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("Execution Cycle Time (ms)", "REAL", daMgrDSafety, EnumAccessRights.READWRITEABLE, true, true);
                AddManagementVariable("Current Breakpoint FB name", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("Get Resource Restricted Access", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("Release Resource Restricted Access", "BOOL", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("Get Resource Restricted Access Info", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, true, false);
                AddManagementVariable("Force Resource Release Restricted Access", "BOOL", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);

                AddResourceManagementSubBranch("security", daResourceManagement, ref daMgrSecurity);
                AddManagementVariable("DOWNLOAD SYMBOL TABLE", "STRING", daMgrSecurity, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("DOWNLOAD EMBEDDED ZIP SOURCE", "STRING", daMgrSecurity, EnumAccessRights.READWRITEABLE, false, true);

                AddManagementVariable("REMOVE BREAKPOINT", "STRING", daMgrSecurity, EnumAccessRights.READWRITEABLE, false, true);
                AddManagementVariable("REMOVE ALL BREAKPOINT", "BOOL", daMgrSecurity, EnumAccessRights.READWRITEABLE, false, true);
            }
            // daMgrDSafety and daMgrSecurity are null when management variables are off, so an
            // override must accept null for them.
            AddResourceManagementChildrenCore(daMgrDiagnostics, daMgrDSafety, daMgrSecurity);
        }

        protected virtual void AddResourceManagementChildrenCore(ZalveLiaDaAddressSpaceElement daMgrDiagnostics, ZalveLiaDaAddressSpaceElement daMgrDSafety, ZalveLiaDaAddressSpaceElement daMgrSecurity)
        {
        }

        private bool IsDuplicateIpAddresses(List<String> theIpAddressList, String theConfig, Hashtable theResList)
        {
            // An address counts as a duplicate when a chosen resource of a different config
            // already uses it; resources of the same config may share addresses. For a list
            // holding A and B, a chosen resource of another config holding B makes this true.
            Boolean retVal = false;
            foreach (String anIpAddress in theIpAddressList)
            {
                ICollection ressources = theResList.Values;
                foreach (ResourceDescriptor aResource in ressources)
                {
                    if (aResource.IpAddresses.Contains(anIpAddress) && aResource.ConfigName != theConfig)
                    {
                        retVal = true;
                        break;
                    }
                }
                if (retVal)
                {
                    // one resource allready found with this IP address
                    break;
                }
            }
            return retVal;
        }

        private bool IsDuplicateRsiComPort(ResourceDescriptor theResource, Hashtable theResList)
        {
            Boolean retVal = false;
            ICollection ressources = theResList.Values;
            foreach (ResourceDescriptor aResource in ressources)
            {
                // A port shared with another config is a duplicate unless both network names
                // contain 'RS485'. On COM1, ISARSI with ISARSI or ISARSI with RS485 is rejected,
                // while RS485 with RS485 is accepted. Ports are compared case-sensitively here.
                if (aResource.RsiParameter.port == theResource.RsiParameter.port && aResource.ConfigName != theResource.ConfigName)
                {
                    //duplicate ports are ok if its using ISARSI and RS485
                    if (!aResource.NetworkName.Contains("RS485") || !theResource.NetworkName.Contains("RS485"))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        ///     Read the ZalveLia symbol file and start to create/update the OPC tree
        /// </summary>
        /// <param name="theResourceInfo">Resource descriptor</param>
        /// <param name="theLoadingMode">Enumeration</param>
        /// <returns>true if successful, false if not</returns>
        internal bool ReadSymbolTableOfResource(ResourceDescriptor theResourceInfo, uint theLoadingMode)
        {
            var varLine = "Bad Food";
            var previousSymbolTableSection = SymbolTableSection.NONE;

            // Variable count before the read, reported in the log after a first load.
            var oldVarCount = theResourceInfo.VariableList.Count;

            // A missing file ends the read with false before anything is cleared.
            if (!File.Exists(theResourceInfo.SymbolTablePath))
            {
                return false;
            }

            try
            {

                //Create list data for the resource
                string statusString = "ReadSymbolTableOfResource : " + theResourceInfo;

                string lineSize = string.Empty;
                // A row of asterisks as long as the status line frames this log block.
                lineSize = lineSize.PadLeft(statusString.Length, '*');

                Form1.OPCLog.Info(lineSize);
                Form1.OPCLog.Info(statusString);

                // Bit 1 of the loading mode selects SYSTEM variables and bit 2 selects REGULAR
                // ones; a mode of 3 loads both.
                if ((theLoadingMode & 1u) != 0)
                    Form1.OPCLog.Info("ReadSymbolTableOfResource : Loading SYSTEM variables");
                if ((theLoadingMode & 2u) != 0)
                    Form1.OPCLog.Info("ReadSymbolTableOfResource : Loading REGULAR variables");
                Form1.OPCLog.Info(lineSize);

                // The complement table is local to this read. If the file is missing or fails to
                // load, the table stays empty and no __TYPVA field is substituted.
                Hashtable supplementalVariableInfo = new Hashtable();
                LoadSymbolComplementFile(theResourceInfo, supplementalVariableInfo);


                // These tables describe one symbol table at a time. POUTableListForTarget is not
                // cleared, so POU VAs from earlier reads of this resource number stay in it.
                isaProTypeTableList.Clear();
                isaProPOUTableList.Clear();
                isaProIOVariableTableList.Clear();
                isaProUserFuncTableList.Clear();


                lastTypeAdded = -1;
                resourceCRC = 0;

                // The previous read's counters are taken from the descriptor before this read's
                // counters restart at zero.
                lastAddedBranchCount = theResourceInfo.AddedBranchCount;
                lastUpdatedBranchCount = theResourceInfo.UpdatedBranchCount;
                lastAddedLeafCount = theResourceInfo.AddedLeafCount;
                lastUpdatedLeafCount = theResourceInfo.UpdatedLeafCount;
                addedBranchCount = 0;
                updatedBranchCount = 0;
                addedLeafCount = 0;
                updatedLeafCount = 0;

                // The branch fields are reloaded from the descriptor, because they may still point
                // at another resource's branches from a previous call.
                daResourceManagement = theResourceInfo.ResourceManagementBranch;
                daDRVariable = theResourceInfo.ResourceDRVBranch;

                //Create the list of variables to be associated with the OPC tree
                BinaryReader fileReader = new BinaryReader(File.OpenRead(theResourceInfo.SymbolTablePath));
                var myrdcc = new Str_rdcc(16);
                myrdcc.tgtname = fileReader.ReadChars(16);
                var targetName = new string(myrdcc.tgtname);
                // NUL padding is stripped before the name is used in the byte-order query.
                targetName = targetName.Replace("\0", "");
                var endian = GetTargetEndian(theResourceInfo.ConfigName, theResourceInfo.ProjectPath, targetName);

                // ZalveLia tools write little endian value so we need to invert the value in the case of a big endian architecture
                if (BitConverter.IsLittleEndian != !endian)
                {
                    myrdcc.rdcc = ReadLittleEndianUInt32(fileReader);
                    myrdcc.crc_rdcc = ReadLittleEndianUInt32(fileReader);
                    myrdcc.crc_module = ReadLittleEndianUInt32(fileReader);
                    myrdcc.id = ReadLittleEndianUInt32(fileReader);
                    myrdcc.size = ReadLittleEndianUInt32(fileReader);
                    myrdcc.datasize = ReadLittleEndianUInt32(fileReader);
                    myrdcc.offset_to_res_name = ReadLittleEndianUInt32(fileReader);
                    myrdcc.offset_to_mod_name = ReadLittleEndianUInt32(fileReader);
                    myrdcc.offset_to_data = ReadLittleEndianUInt32(fileReader);
                    myrdcc.date = ReadLittleEndianUInt32(fileReader);
                    myrdcc.vers = ReadLittleEndianUInt32(fileReader);
                }
                else
                {
                    myrdcc.rdcc = fileReader.ReadUInt32();
                    myrdcc.crc_rdcc = fileReader.ReadUInt32();
                    myrdcc.crc_module = fileReader.ReadUInt32();
                    myrdcc.id = fileReader.ReadUInt32();
                    myrdcc.size = fileReader.ReadUInt32();
                    myrdcc.datasize = fileReader.ReadUInt32();
                    myrdcc.offset_to_res_name = fileReader.ReadUInt32();
                    myrdcc.offset_to_mod_name = fileReader.ReadUInt32();
                    myrdcc.offset_to_data = fileReader.ReadUInt32();
                    myrdcc.date = fileReader.ReadUInt32();
                    myrdcc.vers = fileReader.ReadUInt32();
                }

                // The key is 'first IP,resource number' or 'port,resource number', for example
                // 'COM1,2', in the shared static header table.
                var networkId = "BadFood";
                if (IsaOpcServer.myParams.IsAnIpNetwork(theResourceInfo.NetworkName))
                {
                    networkId = theResourceInfo.IpAddresses[0];
                }
                else
                {
                    networkId = theResourceInfo.RsiParameter.port;
                }
                networkId += ",";
                networkId += theResourceInfo.ResNumber.ToString();
                if (resourceRdccTable.Contains(networkId) == false)
                {
                    resourceRdccTable.Add(networkId, myrdcc);
                }
                else
                {
                    resourceRdccTable[networkId] = myrdcc;
                }

                Stream aStream = fileReader.BaseStream;
                // Seeks to the resource name, which is used only in the log.
                aStream.Seek(myrdcc.offset_to_res_name, SeekOrigin.Begin);
                char mychar = 'A';
                // The name is built on a one-character seed that Remove(0, 1) drops afterwards.
                // NUL characters are not appended, so seed 'A' plus 'RES1' logs 'RES1'.
                var resName = new string(mychar, 1);
                do
                {
                    mychar = fileReader.ReadChar();
                    if (mychar != 0)
                    {
                        resName = resName + mychar;
                    }
                } while (mychar != 0 || resName.Length > 256);
                string shortenResName = resName.Remove(0, 1);
                // The binary reader is closed before the same file is opened again as text.
                fileReader.Close();

                Form1.OPCLog.Info("        Resource : R" + theResourceInfo.ResNumber + ", " + shortenResName);
                Form1.OPCLog.Info("        File : " + theResourceInfo.SymbolTablePath);
                Form1.OPCLog.Info("        Configuration : " + theResourceInfo.ConfigName);
                Form1.OPCLog.Info("        Network : " + theResourceInfo.NetworkName);
                if (IsaOpcServer.myParams.IsAnIpNetwork(theResourceInfo.NetworkName))
                {
                    int counter = 0;
                    foreach (string ipAddress in theResourceInfo.IpAddresses)
                    {
                        Form1.OPCLog.Info("        IP address[" + counter + "] : " + ipAddress);
                        counter++;
                    }
                    // With one address or none there is no secondary address to fall back to.
                    if (theResourceInfo.IpAddresses.Count <= 1)
                    {
                        Form1.OPCLog.Info("        No possible IP redundancy");
                    }
                }
                else
                {
                    Form1.OPCLog.Info("        RSI port : " + theResourceInfo.RsiParameter.port + ", RSI address : " + theResourceInfo.TargetRsiAddress);
                }

                // Code type 1 is logged as TIC code and 2 as C code; other values log nothing.
                if (theResourceInfo.TargetCodeType == 1)
                {
                    Form1.OPCLog.Info("        Target code : TIC code");
                }
                else if (theResourceInfo.TargetCodeType == 2)
                {
                    Form1.OPCLog.Info("        Target code : C code");
                }
                Form1.OPCLog.Info("        Target name : " + targetName);
                if (endian)
                {
                    Form1.OPCLog.Info("        Target is big endian");
                }
                else
                {
                    Form1.OPCLog.Info("        Target is little endian");
                }

                var currentSection = SymbolTableSection.NONE;

                // The whole file is read as text, header bytes included. Only lines that match a
                // section header or a recognised line shape are used later.
                var symFileReader = File.OpenText(theResourceInfo.SymbolTablePath);
                var physicalPattern = "=__PHY_";
                varLine = symFileReader.ReadLine();

                //Save the entire symbol table file and store all the __PHY_ symbols
                isaSymTableList.Clear();
                isaSymPhysicalTableList.Clear();
                isaSymPhysicalParsedCount = 0;
                // Every line is kept in isaSymTableList, so the sections can be parsed in a second
                // pass after all __PHY_ lines have been indexed.
                while (varLine != null)
                {
                    isaSymTableList.Add(varLine);
                    // A line containing '=__PHY_' is indexed by its lowercase name, plus '-', plus
                    // its next field, the POU index. 'V9=__PHY_SPEED,3,...' gives '__phy_speed-3',
                    // the same key GetMemoryAndPhysicalVa builds. A repeated key makes Add throw,
                    // which ends the read.
                    if (varLine.Contains(physicalPattern))
                    {
                        var indexFirstComma = varLine.IndexOf(",");
                        var indexForKey = varLine.Substring(0, indexFirstComma);
                        indexForKey = indexForKey.Substring(indexForKey.IndexOf("=") + 1);
                        indexForKey = indexForKey.ToLowerInvariant();

                        var seconSubstring = varLine.Substring(indexFirstComma + 1);
                        var indexNextComma = seconSubstring.IndexOf(",");
                        seconSubstring = seconSubstring.Substring(0, indexNextComma);
                        indexForKey = indexForKey + "-" + seconSubstring;

                        //Key=int index, Value=String Description
                        isaSymPhysicalTableList.Add(indexForKey, varLine);
                    }
                    varLine = symFileReader.ReadLine();
                }
                symFileReader.Close();

                // IsSymbolTableSectionHeader returns the section named by a header line, or the
                // previous section for any other line. A header line itself is not parsed, because
                // on that line the returned section differs from currentSection; every later line
                // of the section matches and is dispatched.
                foreach (string symbolTableVarLine in isaSymTableList)
                {
                    //Determine if section header was read
                    previousSymbolTableSection = IsSymbolTableSectionHeader(symbolTableVarLine, previousSymbolTableSection);
                    if (previousSymbolTableSection == currentSection)
                    {
                        if (previousSymbolTableSection == SymbolTableSection.MAIN)
                        {
                            // LoadMainSection's result is not used; the call only stores
                            // resourceCRC.
                            LoadMainSection(symbolTableVarLine);
                        }
                        else if (previousSymbolTableSection == SymbolTableSection.POU)
                        {
                            LoadPOUSection(symbolTableVarLine, theResourceInfo.ResNumber);
                        }
                        else if (previousSymbolTableSection == SymbolTableSection.TYPE)
                        {
                            LoadTypeSection(symbolTableVarLine);
                        }
                        else if (previousSymbolTableSection == SymbolTableSection.VARIABLE &&
                                 LoadVarSection(symbolTableVarLine, theResourceInfo, theLoadingMode, supplementalVariableInfo) == false)
                        {
                            break;
                        }
                    }
                    currentSection = previousSymbolTableSection;
                }
                Form1.OPCLog.Info("        End reading Symbol table of resource : R" + theResourceInfo.ResNumber);

                // Substituted leaves are not in VariableList, so they are added back in for the
                // count.
                int loadedVarCount = theResourceInfo.VariableList.Count + theResourceInfo.SubstitutedVarCount;
                if (reloading)
                {
                    // Deleted leaves = previous added + previous updated, minus this read's
                    // updated. With 100 leaves before and 95 updated now, 5 are reported deleted.
                    uint previousLeafCount = lastAddedLeafCount + lastUpdatedLeafCount;
                    uint deletedCount = 0;
                    if (previousLeafCount > updatedLeafCount)
                        deletedCount = previousLeafCount - updatedLeafCount;
                    Log.InfoFine(Form1.OPCLog, "Variable count = " + loadedVarCount + " (added = " + addedLeafCount + ", deleted = " + deletedCount + ", updated = "
                                                + updatedLeafCount + "), FB count = " + theResourceInfo.FunctionBlockList.Count + ", " + "Structure count = "
                                                + theResourceInfo.StructBlockVaList.Count + ", Array count = " + theResourceInfo.ArrayBlockVaList.Count
                                                + ", POU count = " + isaProPOUTableList.Count + ", I/O count = " + isaProIOVariableTableList.Count);
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog, "Variable count = " + loadedVarCount + " (added = " + addedLeafCount + ", previous = " + oldVarCount + "), FB count = "
                                                + theResourceInfo.FunctionBlockList.Count + ", Structure count = " + theResourceInfo.StructBlockVaList.Count
                                                + ", Array count = " + theResourceInfo.ArrayBlockVaList.Count + ", POU count = " + isaProPOUTableList.Count
                                                + ", I/O count = " + isaProIOVariableTableList.Count);
                }
                Form1.OPCLog.Info(lineSize);

                // The counters are stored on the descriptor for the next reload's comparison.
                theResourceInfo.AddedBranchCount = addedBranchCount;
                theResourceInfo.UpdatedBranchCount = updatedBranchCount;
                theResourceInfo.AddedLeafCount = addedLeafCount;
                theResourceInfo.UpdatedLeafCount = updatedLeafCount;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("        Error in ReadSymbolTableOfResource, line:" + varLine + e.ToString());
                OpcCrashDump.CreateMiniDump(ToString() + "4");
                return false;
            }
            return true;
        }

        private UInt32 ReadLittleEndianUInt32(BinaryReader reader)
        {

            // Reverses the four bytes of the value as read, so 0x11223344 becomes 0x44332211. It
            // is called when host and target byte orders differ.
            uint rdccLE = reader.ReadUInt32();
            byte[] print_uint32 = BitConverter.GetBytes(rdccLE);
            byte[] invert_print_uint32 = new byte[print_uint32.Length];

            invert_print_uint32[0] = print_uint32[3];
            invert_print_uint32[1] = print_uint32[2];
            invert_print_uint32[2] = print_uint32[1];
            invert_print_uint32[3] = print_uint32[0];

            return BitConverter.ToUInt32(invert_print_uint32, 0);
        }

        /// <summary>
        ///     Determine the type of section in IXL module
        /// </summary>
        /// <param name="sLine"> string </param>
        /// <param name="previousSymbolTableSection"></param>
        /// <returns> Type of symbol table section </returns>
        private SymbolTableSection IsSymbolTableSectionHeader(string sLine, SymbolTableSection previousSymbolTableSection)
        {
            // Only a line starting with '[' can change the section. An exact '[MAIN]', '[POU]',
            // '[TYPE]' or '[VARIABLE]' selects that section; any other bracketed line, even
            // '[MAIN] ' with a trailing space, selects NONE, so its lines are skipped.
            var symbolTableSection = previousSymbolTableSection;

            //Search for main section header
            if (sLine.IndexOf("[", 0) == 0)
            {
                //Search main section
                if (String.Compare(sLine, "[MAIN]") == 0)
                {
                    symbolTableSection = SymbolTableSection.MAIN;
                    Form1.OPCLog.Debug("        Beginning Read [MAIN] section");
                }
                //Search POU section
                else if (String.Compare(sLine, "[POU]") == 0)
                {
                    symbolTableSection = SymbolTableSection.POU;
                    Form1.OPCLog.Debug("        Beginning Read [POU] section");
                }
                //Search TYPE section
                else if (String.Compare(sLine, "[TYPE]") == 0)
                {
                    symbolTableSection = SymbolTableSection.TYPE;
                    Form1.OPCLog.Debug("        Beginning Read [TYPE] section");
                }
                //Search VARIABLE section
                else if (String.Compare(sLine, "[VARIABLE]") == 0)
                {
                    symbolTableSection = SymbolTableSection.VARIABLE;
                    Form1.OPCLog.Debug("        Beginning Read [VARIABLE] section");
                }
                else
                {
                    symbolTableSection = SymbolTableSection.NONE;
                }
            }

            return symbolTableSection;
        }

        /// <summary>
        ///     Load the MAIN section of the symbol table file into the corresponding hashtable
        /// </summary>
        /// <returns> True if successful, false if read was interrupted </returns>
        private bool LoadMainSection(string line)
        {
            // For 'RESOURCE=Res1,0,1A2B', the text after the last comma gives resourceCRC 0x1A2B.
            // A false return means the CRC was found; true covers every other line. A line without
            // a comma leaves the CRC at 0.
            if (line.IndexOf("RESOURCE=") == 0)
            {
                var idx = line.LastIndexOf(",") + 1;
                if (idx > 0)
                {
                    var symbolEntry = line.Substring(idx, line.Length - idx);
                    resourceCRC = Convert.ToUInt32(symbolEntry, 16);

                    return false;

                }
            }
            return true;
        }

        /// <summary>
        ///     Load the POU section of the symbol table file into the corresponding hashtable
        /// </summary>
        private void LoadPOUSection(string sLine, UInt32 resourceNumber)
        {
            //Add only if symbol contains
            if (!sLine.Contains("=") || sLine[0] != 'P') return;

            //Get POU index number
            var index = Convert.ToUInt32(sLine.Substring(1, sLine.IndexOf("=") - 1));
            // POU lines have the form 'P<index>=<name>,<kind>,...'. The index is the text between
            // 'P' and '=', read as UInt32, and LoadVarSection also looks POUs up with UInt32 keys,
            // so the boxed keys match. Index 0 or a repeated index goes to the error log.
            if (index > 0 && isaProPOUTableList[index] == null)
            {
                //Skip the first '=' (Equal) character
                var symbolEntry = sLine.Substring(sLine.IndexOf("=") + 1);
                //Now search for other user function block parameters
                if (symbolEntry.Contains(","))
                {
                    //Get POU descriptor
                    var descriptor = symbolEntry.Substring(0, symbolEntry.IndexOf(","));
                    // An empty name is not stored, but the rest of the line is still processed.
                    if (descriptor.Length > 0)
                    {
                        isaProPOUTableList.Add(index, descriptor);
                    }

                    var testSymbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                    // A kind field starting with 'F' adds the name to the user function list.
                    if (testSymbolEntry.Length > 0 && testSymbolEntry[0] == 'F')
                    {
                        isaProUserFuncTableList.Add(descriptor);
                    }

                    // For 'P4=MOTOR,F,0,1,672', the field after the third comma gives type 1 and
                    // the field after the fourth gives VA 672, so POU VA 672 maps to 'MOTOR'.
                    // Types 0 and 2, and a VA of 0, are not recorded. For a repeated VA, the first
                    // name is kept.
                    UInt32 pouType = GetPouParamValue(sLine, 3);
                    if ((pouType != 2) && (pouType != 0))
                    {
                        var pouVa = GetPouParamValue(sLine, 4);
                        if (pouVa > 0)
                        {
                            var thisPouTable = POUTableListForTarget[resourceNumber];
                            if (thisPouTable.ContainsKey(pouVa) == false)
                            {
                                thisPouTable.Add(pouVa, descriptor);
                            }
                        }
                    }
                }
            }
            else
            {
                Form1.OPCLog.Error("Error: POU already exist, Index: " + index);
            }
        }

        /// <summary>
        ///     Load the TYPE section of the symbol table file into the corresponding hashtable
        /// </summary>
        protected virtual void LoadTypeSection(string sLine)
        {
            //Add only if symbol contains '=' character (equal)
            if (!sLine.Contains("=") || sLine.Contains("__MO_BPARAM")) return;

            // Only T and F lines are used; lines containing __MO_BPARAM or lacking '=' are
            // skipped. Type indexes are int keys, matching the int lookups in LoadVarSection and
            // in the array and field code.
            switch (sLine[0])
            {
                //Create new TYPE
                case 'T':
                    //Get TYPE index number
                    var index = Convert.ToInt32(sLine.Substring(1, sLine.IndexOf("=") - 1));
                    // Index 0 or a repeated index is logged and skipped. The type name is the text
                    // between '=' and the first comma.
                    if (index > 0 && isaProTypeTableList[index] == null)
                    {
                        //Skip the first '=' (Equal) character
                        var symbolEntry = sLine.Substring(sLine.IndexOf("=") + 1);
                        //Now search for other simple type parameters
                        if (symbolEntry.Contains(","))
                        {
                            symbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);

                            var typeName = sLine.Substring(sLine.IndexOf("=") + 1);
                            typeName = typeName.Substring(0, typeName.IndexOf(","));
                            if (typeName.Length > 0)
                            {
                                var parsedType = new IsaProType();
                                parsedType.Name = typeName;

                                // Field i after the name is handled by the IsaProTypeField member
                                // whose value is i, and each step moves past one comma. After
                                // position 2 only arrays continue, and the array case itself
                                // consumes the element count, element type, dimension count and
                                // each min/max pair.
                                for (var i = 0; i < MaxTypeFieldComma; i++)
                                {
                                    switch (i)
                                    {
                                        //Datatype
                                        case (Int32)IsaProTypeField.DataStructureType:
                                            if (symbolEntry.Contains(","))
                                            {
                                                parsedType.DataType = (DataStructureType)Convert.ToInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));
                                            }
                                            break;
                                        //Data size (in bytes)
                                        case (Int32)IsaProTypeField.Size:
                                            if (symbolEntry.Contains(","))
                                            {
                                                parsedType.IsaSize = Convert.ToUInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));
                                            }
                                            break;
                                        //Plc data type
                                        case (Int32)IsaProTypeField.Type:
                                            {
                                                Int32 typeVal = 0;
                                                if (symbolEntry.Contains(","))
                                                {
                                                    typeVal = Convert.ToInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));
                                                }
                                                else
                                                {
                                                    typeVal = Convert.ToInt32(symbolEntry);
                                                }
                                                // Codes at or above the enum's member count leave
                                                // PlcType at its default.
                                                if ((typeVal) < MaxSimpleTypes)
                                                {
                                                    parsedType.PlcType = (IsaVariableIXLSimpleType)(Byte)typeVal;
                                                }
                                            }
                                            break;
                                        case (Int32)IsaProTypeField.ArrayNbElements:
                                            //Array section
                                            if (symbolEntry.Contains(","))
                                            {
                                                parsedType.ArrayNbElements = Convert.ToUInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));
                                                symbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                                                if (symbolEntry.Contains(","))
                                                {
                                                    parsedType.ArrayIXLType = Convert.ToUInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));

                                                    symbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                                                    if (symbolEntry.Contains(","))
                                                    {
                                                        parsedType.ArrayNbDimension = Convert.ToUInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));

                                                        symbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                                                        // For a two-dimensional type, the pairs 0,9 and 1,3
                                                        // become the ranges 0..9 and 1..3. A pair whose max
                                                        // is below its min adds no range.
                                                        for (uint dimCounter = 0; dimCounter < parsedType.ArrayNbDimension; dimCounter++)
                                                        {
                                                            UInt32 dimMin = 0; UInt32 dimMax = 0;
                                                            if (symbolEntry.Contains(","))
                                                            {
                                                                dimMin = Convert.ToUInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));
                                                                symbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                                                            }
                                                            if (symbolEntry.Contains(","))
                                                            {
                                                                dimMax = Convert.ToUInt32(symbolEntry.Substring(0, symbolEntry.IndexOf(",")));
                                                                symbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                                                            }
                                                            else
                                                            {
                                                                dimMax = Convert.ToUInt32(symbolEntry);
                                                            }

                                                            if (dimMax >= dimMin)
                                                            {
                                                                ArrayRange aRange = new ArrayRange();
                                                                aRange.minimum = dimMin;
                                                                aRange.maximum = dimMax;
                                                                parsedType.AddDimension(aRange);
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                            break;
                                    }
                                    //Get to the next element of the correctly [TYPE] parameter line
                                    if (!symbolEntry.Contains(","))
                                    {
                                        break;
                                    }
                                    symbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                                    if ((i == 2) && (parsedType.DataType != DataStructureType.Array))
                                    {
                                        break;
                                    }
                                }
                                isaProTypeTableList.Add(index, parsedType);
                                // The BOOL type is also stored on the address space root as its
                                // BooleanType.
                                if (parsedType.Name == "BOOL")
                                {
                                    IsaDaAddressSpaceRoot aRoot = (IsaDaAddressSpaceRoot)Application.Instance.DaAddressSpaceRoot;
                                    aRoot.BooleanType = parsedType;
                                }
                                // Only a type that was actually added becomes the target of the
                                // following F lines. A rejected or skipped T line leaves the
                                // previous type as the target.
                                lastTypeAdded = index;
                            }
                        }
                    }
                    else
                    {
                        Form1.OPCLog.Error("Error: Type already exist, Index: " + index);
                    }
                    break;

                //Create new FIELD for a TYPE (moust have a TYPE created before using LastTypeAdded variable)
                case 'F':
                    // F lines have the form 'F<n>=<field name>,<fields>', read in the order of the
                    // IsaProFieldOfComplex values, and they attach to the last added type.
                    if (lastTypeAdded >= 0)
                    {
                        var symbolEntry = sLine.Substring(sLine.IndexOf("=") + 1);
                        //Now search for other user function block parameters
                        if (symbolEntry.Contains(","))
                        {
                            var testSymbolEntry = symbolEntry.Substring(symbolEntry.IndexOf(",") + 1);
                            var typeName = symbolEntry.Substring(0, symbolEntry.IndexOf(","));
                            if (typeName.Length > 0)
                            {
                                Int32 fieldTypeIndex = -1;
                                var fieldVaOffset = (UInt32)0;
                                var fieldStringSize = (UInt32)0;
                                for (var i = 0; i < MaxComplexFieldComma; i++)
                                {
                                    switch (i)
                                    {
                                        //Field type
                                        case (Int32)IsaProFieldOfComplex.TypeRef:
                                            if (testSymbolEntry.Contains(","))
                                            {
                                                fieldTypeIndex = Convert.ToInt32(testSymbolEntry.Substring(0, testSymbolEntry.IndexOf(",")));
                                            }
                                            break;
                                        //Field offset
                                        case (Int32)IsaProFieldOfComplex.Offset:
                                            if (testSymbolEntry.Contains(","))
                                            {
                                                fieldVaOffset = Convert.ToUInt32(testSymbolEntry.Substring(0, testSymbolEntry.IndexOf(",")));
                                            }
                                            else
                                            {
                                                fieldVaOffset = Convert.ToUInt32(testSymbolEntry);
                                            }
                                            break;
                                        //String size
                                        case (Int32)IsaProFieldOfComplex.StringSize:
                                            if (testSymbolEntry.Length > 0)
                                            {
                                                if (testSymbolEntry.Contains(","))
                                                {
                                                    fieldStringSize = Convert.ToUInt32(testSymbolEntry.Substring(0, testSymbolEntry.IndexOf(",")));
                                                }
                                                else
                                                {
                                                    fieldStringSize = Convert.ToUInt32(testSymbolEntry);
                                                }
                                            }
                                            break;
                                    }
                                    //Get to the next element of the correctly [FIELD] parameter line
                                    if (!testSymbolEntry.Contains(","))
                                    {
                                        break;
                                    }
                                    testSymbolEntry = testSymbolEntry.Substring(testSymbolEntry.IndexOf(",") + 1);
                                }
                                // A field whose type index is unknown, or -1 because no type field
                                // was read, is dropped. Field types must therefore appear in
                                // [TYPE] before the types that use them.
                                var theFieldType = (IsaProType)isaProTypeTableList[fieldTypeIndex];
                                var theType = (IsaProType)isaProTypeTableList[lastTypeAdded];
                                if ((theFieldType != null) && (theType != null))
                                {
                                    var field = new IsaProFieldOfComplexType(typeName, theFieldType, fieldVaOffset, fieldStringSize, 0);
                                    theType.AddChildField(field);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        ///     Load the VARIABLE section of the symbol table file into the corresponding hashtable
        /// </summary>
        /// <param name="sLine"> There it is</param>
        /// <param name="theResource"></param>
        /// <param name="theLoadingMode"></param>
        /// <returns> True if successful, False if not </returns>

        private Boolean LoadVarSection(string sLine, ResourceDescriptor theResource, UInt32 theLoadingMode, Hashtable theComplementSymbolTable)
        {
            // Handles one [VARIABLE] line of the form 'V<n>=<item id>,<fields>'. It returns false
            // to stop the whole table and true otherwise.
            var daResource = theResource.ResourceBranch;
            var loadedLastVA = false;


            //Add only if symbol contains '=' character (equal) and is a variable ('V' at the beginning of line)
            if (!sLine.Contains("=") || sLine[0] != 'V') return true;



            //Char 't' for defining symbol of type [VARIABLE] in IEC 61131-3 and not I/O alias symbols (Char 'i')
            var varItemId = sLine.Substring(sLine.IndexOf("=") + 1);
            var parentName = "";
            var index = "";
            var prevIndex = "";

            // A line with no comma after the item id is ignored.
            if(varItemId.Contains(","))
            {
                var loadingVarSection = true;
                var varItemDesc = varItemId.Substring(varItemId.IndexOf(",") + 1);
                varItemId = varItemId.Substring(0, varItemId.IndexOf(","));

                var isSystemMode = ((theLoadingMode & 1u) != 0);
                var isRegularMode = ((theLoadingMode & 2u) != 0);
                // For __SYSVA_ variables: with neither mode bit set and no reload in progress, the
                // whole table stops here. Otherwise they load only in SYSTEM mode outside a
                // reload.
                if (varItemId.Contains("__SYSVA_"))
                {
                    if ((!isSystemMode) && (!isRegularMode) && (!reloading))
                    {
                        //Exit from this function since we do want not want to parse any symbol
                        return false;
                    }
                    loadingVarSection = (isSystemMode && (!reloading));
                }
                else
                {
                    // SYSTEM-only reads skip every other variable except __PHY_ lines, which
                    // complete the physical VAs of I/O variables, and they stop once every I/O
                    // variable has one. If no I/O variable was recorded, 0 >= 0 ends the read at
                    // the first non-system line.
                    if ((!isRegularMode) && (!reloading))
                    {
                        if (AllIoPhysicalVaGotten())
                        {
                            //Exit from this function since we have gotten all the I/Os -> no need to browse the remaining of the file.
                            return false;
                        }

                        if (varItemId.StartsWith("__PHY_", StringComparison.OrdinalIgnoreCase) == false)
                        {
                            return true;
                        }
                    }
                }

                // Filters, in order: empty names, exact 'FALSE' and 'TRUE', and names with __DEL__
                // or __FAKECFB_ are never loaded. A __LASTVA line is parsed with loadedLastVA set.
                // Without management variables, underscore names other than __SYSVA_ are skipped;
                // with them, __PHY_ names are skipped.
                if (varItemId.Length == 0)
                {
                    loadingVarSection = false;
                }
                else if (string.Compare(varItemId, "FALSE", false) == 0)
                {
                    loadingVarSection = false;
                }
                else if (string.Compare(varItemId, "TRUE", false) == 0)
                {
                    loadingVarSection = false;
                }
                else if (varItemId.Contains("__DEL__") || varItemId.Contains("__del__"))
                {
                    loadingVarSection = false;
                }
                else if (varItemId.Contains("__FAKECFB_") || varItemId.Contains("__fakecfb_"))
                {
                    loadingVarSection = false;
                }
                else if (sLine.Contains("__LASTVA"))
                {
                    loadedLastVA = true;
                }
                else if (managementVariable == false)
                {
                    if ((varItemId[0] == '_') && (varItemId.Contains("__SYSVA_") == false))
                    {
                        loadingVarSection = false;
                    }
                }
                else if (varItemId.StartsWith("__PHY_", StringComparison.OrdinalIgnoreCase))
                {
                    loadingVarSection = false;
                }

                if (loadingVarSection)
                {
                    //Create the genuine OPC item
                    var daChild = new ZalveLiaDaAddressSpaceElement();

                    daChild.Name = varItemId.ToLowerInvariant();
                    daChild.IsaProjectElement = EnumIsaProjectElement.VARIABLE;
                    daChild.IsaTargetResNb = daResource.IsaTargetResNb;
                    daChild.IsaNetwork = daResource.IsaNetwork;
                    if (IsaOpcServer.myParams.IsAnIpNetwork(daChild.IsaNetwork))
                    {
                        daChild.IsaTargetIp = daResource.IsaTargetIp;
                    }
                    else
                    {
                        daChild.IsaRSIParameter = daResource.IsaRSIParameter;
                        daChild.IsaTargetRsiAddress = daResource.IsaTargetRsiAddress;
                    }

                    // Names starting with '_io_' mark directly represented variables. They go
                    // under that branch, and AddVariableToTree drops them when their VA lies
                    // inside a structure or array block.
                    if (varItemId.StartsWith("_io_", StringComparison.OrdinalIgnoreCase))
                    {
                        daChild.isDRV = true;
                    }

                    // Field i is handled by the IsaProVariableField member whose value is i,
                    // moving past one comma per step. The loop ends at the last comma, so the
                    // final field is read only by a case that accepts a field without a trailing
                    // comma, such as Len.
                    for (int i = 0; i < MaxVarFieldComma; i++)
                    {
                        switch (i)
                        {
                            //Get Parent name
                            case (int)IsaProVariableField.POUReference:
                                if (varItemDesc.Contains(","))
                                {
                                    prevIndex = varItemDesc.Substring(0, varItemDesc.IndexOf(","));
                                    index = prevIndex;

                                    // With POU reference 3 and 'P3=MOTOR', the item becomes
                                    // 'motor/speed'. prevIndex keeps '3' for building the __PHY_
                                    // key.
                                    var parentIndex = Convert.ToUInt32(index);
                                    if (parentIndex > 0)
                                    {
                                        parentName = (string)isaProPOUTableList[parentIndex];

                                        parentName = parentName.ToLowerInvariant();
                                        if (parentName != null)
                                        {
                                            daChild.Name = parentName;
                                            daChild.Name += "/";
                                            daChild.Name += varItemId.ToLowerInvariant();
                                        }
                                    }
                                }
                                break;
                            //Get Va
                            case (int)IsaProVariableField.VariableAdress:
                                if (varItemDesc.Contains(","))
                                {
                                    // The VA is hexadecimal. MaxVA follows the VA of each loaded
                                    // variable in SYSTEM or REGULAR mode; during a reload, only
                                    // the __LASTVA line sets it.
                                    daChild.IsaVarVa = Convert.ToUInt32(varItemDesc.Substring(0, varItemDesc.IndexOf(",")), 16);

                                    if (loadedLastVA || isSystemMode || isRegularMode)
                                        theResource.MaxVA = daChild.IsaVarVa;
                                }
                                break;
                            //Get Type
                            case (int)IsaProVariableField.Type:

                                if (varItemDesc.Contains(","))
                                {
                                    var typeIndex = Convert.ToInt32(varItemDesc.Substring(0, varItemDesc.IndexOf(",")));
                                    var theType = (IsaProType)isaProTypeTableList[typeIndex];
                                    if (theType != null)
                                    {
                                        daChild.IsaVarObjectType = theType;

                                        // A type whose name is in the POU list or the system POU
                                        // list makes this a function block instance.
                                        var isFunctionBlock = isaProPOUTableList.ContainsValue(theType.Name);
                                        isFunctionBlock |= isaProSysPOUTableList.ContainsValue(theType.Name);

                                        // Simple types become leaves straight away, with the block
                                        // VA and size cleared. A simple __LASTVA item is not added
                                        // to the tree.
                                        if ((IsVariableSimpleInitField(daChild, EnumAccessRights.READWRITEABLE, true) == true) && (loadedLastVA == false))
                                        {
                                            daChild.IsaBlockVa = 0;
                                            daChild.IsaBlockSize = 0;
                                            if (varItemId.StartsWith("_io_", StringComparison.OrdinalIgnoreCase))
                                            {
                                                // _io_ leaves go under the directly represented
                                                // variable branch and all others under the resource;
                                                // item ids are built from the chosen branch's
                                                // ItemId.
                                                daChild.ItemId = daDRVariable.ItemId + "." + daChild.Name;
                                                AddVariableToTree(daDRVariable, daChild, theResource, 0);
                                            }
                                            else
                                            {
                                                daChild.ItemId = daResource.ItemId + "." + daChild.Name;
                                                AddVariableToTree(daResource, daChild, theResource, 0);
                                            }
                                        }
                                        else if (theType.DataType == DataStructureType.Array)
                                        {
                                            EnumIsaVarMemory isaVarMemory = EnumIsaVarMemory.UNKNOWN;
                                            UInt32 pVarPhysicalVa = 0;

                                            List<UInt32> lockBlockVaList = null;
                                            List<UInt32> accessBlockVaList = null;
                                            // 'motor/speed' in POU 3 gives 'speed-3', which
                                            // GetMemoryAndPhysicalVa turns into the key
                                            // '__phy_speed-3'.
                                            string tempName = daChild.Name;
                                            tempName = tempName.Replace(parentName + "/", "");
                                            tempName = tempName + "-" + prevIndex;

                                            // Without a __PHY_ entry, the array is INTERNAL with
                                            // physical VA 0.
                                            GetMemoryAndPhysicalVa(ref isaVarMemory, ref pVarPhysicalVa, tempName, daChild.IsaVarVa);
                                            daChild.IsaVarMemory = isaVarMemory;
                                            daChild.IsaVarPhysicalVa = pVarPhysicalVa;

                                            daChild.IsaBlockVa = daChild.IsaVarVa;
                                            daChild.IsaBlockSize = daChild.IsaVarObjectType.IsaSize;
                                            daChild.isLockedByBlock = false;
                                            // An array is locked as a block only when
                                            // single-member locking is off and the array has no
                                            // physical VA. Its element VAs are then collected
                                            // under the block VA.
                                            if ((lockSingleMember == 0) && (pVarPhysicalVa == 0))
                                            {
                                                daChild.isLockedByBlock = true;
                                                lockBlockVaList = new List<uint>();
                                                if (!theResource.LockBlockVaList.ContainsKey(daChild.IsaBlockVa))
                                                {
                                                    theResource.LockBlockVaList.Add(daChild.IsaBlockVa, lockBlockVaList);
                                                }
                                                else
                                                {
                                                    Form1.OPCLog.Error("LoadVarSection : Duplicate array VA: " + daChild.IsaBlockVa);
                                                }
                                            }
                                            // Every array gets an access list of its element VAs,
                                            // keyed by the array's VA. For a repeated VA the error
                                            // is logged and the new list is not stored, but
                                            // elements are still collected into it.
                                            accessBlockVaList = new List<uint>();
                                            if (!theResource.ArrayBlockVaList.ContainsKey(daChild.IsaBlockVa))
                                            {
                                                theResource.ArrayBlockVaList.Add(daChild.IsaBlockVa, accessBlockVaList);
                                            }
                                            else
                                            {
                                                Form1.OPCLog.Error("LoadVarSection : Duplicate array VA: " + daChild.IsaBlockVa);
                                            }
                                            Int32 nestedLevel = 0;
                                            // A physical VA makes the elements I/O-addressed
                                            // relative to it; otherwise each element's physical VA
                                            // is derived from its own VA.
                                            if (pVarPhysicalVa == 0)
                                            {
                                                CreateArrayVariable(nestedLevel, daChild, daResource, daResource.ItemId, false,
                                                                    theComplementSymbolTable, false, accessBlockVaList, lockBlockVaList, theResource);
                                            }
                                            else
                                            {
                                                CreateArrayVariable(nestedLevel, daChild, daResource, daResource.ItemId, true,
                                                                    theComplementSymbolTable, false, accessBlockVaList, lockBlockVaList, theResource);
                                            }

                                        }
                                        else if (theType.DataType == DataStructureType.Structure)
                                        {
                                            EnumIsaVarMemory isaVarMemory = EnumIsaVarMemory.UNKNOWN;
                                            UInt32 pVarPhysicalVa = 0;

                                            List<UInt32> lockBlockVaList = null;
                                            List<UInt32> accessBlockVaList = null;

                                            string tempName = daChild.Name;
                                            tempName = tempName.Replace(parentName + "/", "");
                                            tempName = tempName + "-" + prevIndex;
                                            GetMemoryAndPhysicalVa(ref isaVarMemory, ref pVarPhysicalVa, tempName, daChild.IsaVarVa);
                                            daChild.IsaVarMemory = isaVarMemory;
                                            daChild.IsaVarPhysicalVa = pVarPhysicalVa;

                                            daChild.IsaBlockVa = daChild.IsaVarVa;
                                            daChild.IsaBlockSize = daChild.IsaVarObjectType.IsaSize;
                                            daChild.isLockedByBlock = false;
                                            // A structure is locked as a block when single-member
                                            // locking is off, it has a physical VA, and it is not
                                            // a function block. Function blocks also get no access
                                            // list, so their members' VAs are not collected.
                                            if ((lockSingleMember == 0) && (pVarPhysicalVa != 0) && (!isFunctionBlock))
                                            {
                                                daChild.isLockedByBlock = true;
                                                if (!isFunctionBlock)
                                                {
                                                    lockBlockVaList = new List<uint>();
                                                    if (!theResource.LockBlockVaList.ContainsKey(daChild.IsaBlockVa))
                                                    {
                                                        theResource.LockBlockVaList.Add(daChild.IsaBlockVa, lockBlockVaList);
                                                    }
                                                    else
                                                    {
                                                        Form1.OPCLog.Error("LoadVarSection : Duplicate structure VA: " + daChild.IsaBlockVa);
                                                    }
                                                }
                                            }
                                            if (!isFunctionBlock)
                                            {
                                                accessBlockVaList = new List<uint>();
                                                if (!theResource.StructBlockVaList.ContainsKey(daChild.IsaBlockVa))
                                                {
                                                    theResource.StructBlockVaList.Add(daChild.IsaBlockVa, accessBlockVaList);
                                                }
                                                else
                                                {
                                                    Form1.OPCLog.Error("LoadVarSection : Duplicate structure VA: " + daChild.IsaBlockVa);
                                                }
                                            }
                                            Int32 nestedLevel = 0;
                                            if (pVarPhysicalVa == 0)
                                            {
                                                CreateStructureVariable(nestedLevel, daChild, daResource, false, theComplementSymbolTable, accessBlockVaList, lockBlockVaList, theResource);
                                            }
                                            else
                                            {
                                                CreateStructureVariable(nestedLevel, daChild, daResource, true, theComplementSymbolTable, accessBlockVaList, lockBlockVaList, theResource);
                                            }

                                        }
                                    }
                                }
                                break;
                            //Get storage
                            case (int)IsaProVariableField.Memory:
                                // 'I' and 'O', in either case, mark input and output variables,
                                // which join the I/O table by name for the later __PHY_ lines. A
                                // repeated name makes Add throw, which ends the read.
                                if (varItemDesc.Contains(","))
                                {
                                    var symbolStorage = varItemDesc.Substring(0, varItemDesc.IndexOf(","));
                                    var memorySection = false;
                                    if (String.Equals(symbolStorage, "I", StringComparison.OrdinalIgnoreCase))
                                    {
                                        daChild.IsaVarMemory = EnumIsaVarMemory.INPUT;
                                        memorySection = true;
                                    }
                                    else if (String.Equals(symbolStorage, "O", StringComparison.OrdinalIgnoreCase))
                                    {
                                        daChild.IsaVarMemory = EnumIsaVarMemory.OUTPUT;
                                        memorySection = true;

                                    }
                                    else
                                    {
                                        daChild.IsaVarMemory = EnumIsaVarMemory.INTERNAL;
                                    }

                                    //Variable is physically located as an input or an output.
                                    if (memorySection)
                                    {
                                        isaProIOVariableTableList.Add(daChild.Name, daChild);
                                    }
                                    else
                                    {
                                        //Get the variable Va on 32-bit field
                                        var symbolVa = new BitArray(BitConverter.GetBytes(daChild.IsaVarVa));
                                        //Set the first most significant bit on the first byte
                                        symbolVa.Set(symbolVa.Length - 1, true);

                                        // Internal variables get their VA with bit 31 set as their
                                        // physical VA. On a little-endian host, VA 0x12C gives
                                        // 0x8000012C.
                                        var parseVa = new byte[symbolVa.Length];
                                        symbolVa.CopyTo(parseVa, 0);

                                        daChild.IsaVarPhysicalVa = BitConverter.ToUInt32(parseVa, 0);
                                    }
                                }
                                break;
                            //Get number of symbol for strings
                            case (int)IsaProVariableField.Len:
                                // The Type field must already have set the string type. The size
                                // is the declared length plus 3, so a length of 80 gives 83.
                                if (daChild.IsaVarIXLSimpleType == IsaVariableIXLSimpleType.IsaString)
                                {
                                    if (varItemDesc.Contains(","))
                                    {
                                        daChild.IsaVarSize = Convert.ToUInt32(varItemDesc.Substring(0, varItemDesc.IndexOf(","))) + 3;
                                    }
                                    else
                                    {
                                        daChild.IsaVarSize = Convert.ToUInt32(varItemDesc) + 3;
                                    }
                                }

                                break;
                        }
                        //Get to the next element of the correctly [VARIABLE] parameter line
                        if (!varItemDesc.Contains(","))
                        {
                            break;
                        }
                        varItemDesc = varItemDesc.Substring(varItemDesc.IndexOf(",") + 1);
                    }
                }
                else if ((varItemId.Length > 0) && (varItemId.StartsWith("__PHY_", StringComparison.OrdinalIgnoreCase)))
                {
                    // For a __PHY_ line the prefix is removed, the name is lowercased and prefixed
                    // with its POU name. '__PHY_SPEED' in POU 3, 'MOTOR', looks up 'motor/speed'
                    // in the I/O table.
                    varItemId = varItemId.Replace("__PHY_", "");
                    varItemId = varItemId.ToLowerInvariant();

                    if (varItemDesc.Contains(","))
                    {
                        index = varItemDesc.Substring(0, varItemDesc.IndexOf(","));
                        var parentIndex = Convert.ToUInt32(index);
                        if (parentIndex > 0)
                        {
                            parentName = (string)isaProPOUTableList[parentIndex];
                            if (parentName != null)
                            {
                                parentName = parentName.ToLowerInvariant();
                                parentName = parentName + "/";
                                varItemId = varItemId.Insert(0, parentName);
                            }
                        }
                    }
                    //There it is!!!
                    var varItem = (ZalveLiaDaAddressSpaceElement)isaProIOVariableTableList[varItemId];
                    // Only variables already recorded as I/O receive the physical VA, which
                    // AllIoPhysicalVaGotten counts; unknown names are ignored.
                    if (varItem != null)
                    {
                        // Load physical Va
                        for (int counter = 0; counter < MaxVarFieldComma; counter++)
                        {
                            switch (counter)
                            {
                                //Record physical location
                                case (int)IsaProVariableField.VariableAdress:
                                    if (varItemDesc.Contains(","))
                                    {
                                        isaSymPhysicalParsedCount++;
                                        // The physical VA is hexadecimal, and in SYSTEM mode it
                                        // also moves MaxVA.
                                        varItem.IsaVarPhysicalVa = Convert.ToUInt32(varItemDesc.Substring(0, varItemDesc.IndexOf(",")), 16);
                                        if (isSystemMode)
                                            theResource.MaxVA = varItem.IsaVarPhysicalVa;
                                    }
                                    break;
                            }
                            if (!varItemDesc.Contains(","))
                            {
                                break;
                            }
                            varItemDesc = varItemDesc.Substring(varItemDesc.IndexOf(",") + 1);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///     Verifies if all Inputs/Outputs physical Va for I/O have been gotten
        /// </summary>
        /// <returns></returns>
        private Boolean AllIoPhysicalVaGotten()
        {
            // True once as many __PHY_ VAs have been stored as there are I/O variables; with an
            // empty I/O table it is true at once.
            var result = isaSymPhysicalParsedCount >= isaProIOVariableTableList.Count;
            return (result);
        }

        private Boolean IsInStructOrArrayBlock(UInt32 elementVA, ResourceDescriptor theResInfo)
        {
            // A linear search through every structure and array access list of the resource.
            var struct_va_list = theResInfo.StructBlockVaList;
            ICollection structColl = struct_va_list.Values;
            foreach (List<uint> vaList in structColl)
            {
                if (vaList.Contains(elementVA))
                {
                    return true;
                }
            }
            var array_va_list = theResInfo.ArrayBlockVaList;
            ICollection arrayColl = array_va_list.Values;
            foreach (List<uint> vaList in arrayColl)
            {
                if (vaList.Contains(elementVA))
                {
                    return true;
                }
            }
            return false;
        }

        private void TouchAddedItemStatistics(ZalveLiaDaAddressSpaceElement theItem)
        {
            // Items with children count as branches and all others as leaves.
            if (theItem.HasChildren)
            {
                addedBranchCount++;
            }
            else
            {
                addedLeafCount++;
            }
        }

        private void TouchUpdatedItemStatistics(ZalveLiaDaAddressSpaceElement theItem)
        {
            if (theItem.HasChildren)
            {
                updatedBranchCount++;
            }
            else
            {
                updatedLeafCount++;
            }
        }

        private void CreateArrayVariable(Int32 nestedLevel, ZalveLiaDaAddressSpaceElement arrayVariable,
                                          ZalveLiaDaAddressSpaceElement parent, string parentID,
                                          bool ioVariable, Hashtable complementSymbolsList, bool substitutedParent,
                                          List<UInt32> theBlockVaList, List<UInt32> theLockBlockVaList, ResourceDescriptor theResource)
        {
            // The array node itself is not added. Its elements are added under parent with names
            // like 'buf[ 3]', and their item ids start from parentID. An array type with no
            // dimensions adds nothing.
            var dimensions = arrayVariable.IsaVarObjectType.GetDimensionList();
            if (dimensions.Count > 0)
            {
                var currentElementCount = 0;
                arrayVariable.IoMode = EnumIoMode.NONE;
                arrayVariable.HasChildren = true;
                arrayVariable.IsaVarSize = arrayVariable.IsaVarObjectType.IsaSize;
                // The element name prefix is taken before the range suffix is appended to the
                // array's own name.
                string childName = arrayVariable.Name + "[";
                for (int i = 0; i < (long)arrayVariable.IsaVarObjectType.ArrayNbDimension; i++)
                {
                    var aRange = (ArrayRange)arrayVariable.IsaVarObjectType.GetDimensionList()[i];
                    if (i == 0)
                    {
                        // The array's name gains its ranges: 'buf' with 0..3 and 1..5 becomes
                        // 'buf[0..3,1..5]'. That name only feeds its ItemId and the logs.
                        arrayVariable.Name += "[";
                    }
                    arrayVariable.Name += aRange.minimum + ".." + aRange.maximum;
                    if (i == (long)(arrayVariable.IsaVarObjectType.ArrayNbDimension - 1))
                    {
                        arrayVariable.Name += "]";
                    }
                    else
                    {
                        arrayVariable.Name += ",";
                    }
                }
                arrayVariable.ItemId = parentID + "." + arrayVariable.Name;
                CreateAVariableDimension(nestedLevel, arrayVariable, childName, 0, currentElementCount, parentID,
                                         parent, ioVariable, complementSymbolsList, substitutedParent, theBlockVaList, theLockBlockVaList, theResource);
            }
        }

        private int CreateAVariableDimension(Int32 nestedLevel, ZalveLiaDaAddressSpaceElement arrayVariable, string childName, int dimension, int currentElementsNumber, string parentID,
                                              ZalveLiaDaAddressSpaceElement parent, Boolean ioVariable, Hashtable complementSymbolsList, bool substitutedParent,
                                              List<UInt32> theBlockVaList, List<UInt32> theLockBlockVaList, ResourceDescriptor theResource)
        {
            // Recurses over the dimensions, fixing outer indexes first, so elements are numbered
            // in row-major order. The updated currentElementsNumber is returned so that the caller
            // can continue the count.
            var aRange = (ArrayRange)arrayVariable.IsaVarObjectType.GetDimensionList()[dimension];

            var maximumString = aRange.maximum.ToString();

            for (uint numero = aRange.minimum; numero <= aRange.maximum; numero++)
            {

                var childNameWithAnotherDimension = childName;
                string gateAux = numero.ToString();
                // Indexes are left-padded with spaces to the width of the range maximum, so the
                // range 0..10 gives 'buf[ 0]' to 'buf[10]'.
                gateAux = gateAux.PadLeft(maximumString.Length);
                childNameWithAnotherDimension += gateAux;
                if ((dimension + 1) < (long)arrayVariable.IsaVarObjectType.ArrayNbDimension)
                {
                    childNameWithAnotherDimension += ",";
                    currentElementsNumber = CreateAVariableDimension(nestedLevel, arrayVariable, childNameWithAnotherDimension, dimension + 1,
                                                                      currentElementsNumber, parentID, parent, ioVariable, complementSymbolsList, substitutedParent,
                                                                      theBlockVaList, theLockBlockVaList, theResource);
                }
                //Create an OPC item if it is the last dimension
                else if ((dimension + 1) == (long)arrayVariable.IsaVarObjectType.ArrayNbDimension)
                {
                    var daArrayElement = new ZalveLiaDaAddressSpaceElement();
                    daArrayElement.Name = childNameWithAnotherDimension;
                    daArrayElement.Name += "]";
                    daArrayElement.IsaProjectElement = EnumIsaProjectElement.VARIABLE;
                    daArrayElement.IsaTargetResNb = arrayVariable.IsaTargetResNb;
                    daArrayElement.IsaNetwork = arrayVariable.IsaNetwork;
                    daArrayElement.IsaVarMemory = arrayVariable.IsaVarMemory;
                    daArrayElement.IsaBlockVa = arrayVariable.IsaBlockVa;
                    daArrayElement.IsaBlockSize = arrayVariable.IsaBlockSize;
                    daArrayElement.IsaVarMemory = arrayVariable.IsaVarMemory;
                    daArrayElement.isLockedByBlock = arrayVariable.isLockedByBlock;

                    if (IsaOpcServer.myParams.IsAnIpNetwork(daArrayElement.IsaNetwork))
                    {
                        daArrayElement.IsaTargetIp = arrayVariable.IsaTargetIp;
                    }
                    else
                    {
                        daArrayElement.IsaRSIParameter = arrayVariable.IsaRSIParameter;
                        daArrayElement.IsaTargetRsiAddress = arrayVariable.IsaTargetRsiAddress;
                    }

                    // Element VA offset = element number × array size / element count. With size
                    // 40 and 10 elements, element 3 gives an offset of 12.
                    var vaOffset = (UInt32)(currentElementsNumber * (long)arrayVariable.IsaVarObjectType.IsaSize / (long)arrayVariable.IsaVarObjectType.ArrayNbElements);
                    if (arrayVariable.IsaVarObjectType.ArrayNbElements > 0)
                    {
                        // UInt32.MaxValue marks an indirect VA and is kept unchanged.
                        if (arrayVariable.IsaVarVa != UInt32.MaxValue)
                        {
                            daArrayElement.IsaVarVa = arrayVariable.IsaVarVa + vaOffset;
                        }
                        else
                        {
                            daArrayElement.IsaVarVa = UInt32.MaxValue;
                        }
                    }
                    else
                    {
                        daArrayElement.IsaVarVa = arrayVariable.IsaVarVa;
                    }

                    // A substituted array passes its indirect offset on to each element, increased
                    // by that element's offset.
                    if (arrayVariable.isSubstituted)
                    {
                        daArrayElement.isSubstituted = true;
                        daArrayElement.IsaVarVaOffsetIndirect = arrayVariable.IsaVarVaOffsetIndirect + vaOffset;
                        string itemId = arrayVariable.ItemId + "." + daArrayElement.Name;
                        Log.InfoFine(Form1.OPCLog, "Substituted Array Element : " + itemId);
                    }
                    daArrayElement.IsaVarVaIndirect = arrayVariable.IsaVarVaIndirect;

                    // Physical VA: internal elements use their VA with bit 31 set. I/O elements of
                    // an array that has a physical VA add their offset to it; other I/O elements
                    // use the bit-31 form. With zero elements, the array's value is copied.
                    if (daArrayElement.IsaVarMemory == EnumIsaVarMemory.INTERNAL)
                    {
                        BitArray theVA = new BitArray(BitConverter.GetBytes(daArrayElement.IsaVarVa));
                        theVA.Set(theVA.Length - 1, true);
                        var parseVA = new byte[theVA.Length];
                        theVA.CopyTo(parseVA, 0);
                        daArrayElement.IsaVarPhysicalVa = BitConverter.ToUInt32(parseVA, 0);
                    }
                    else if (arrayVariable.IsaVarObjectType.ArrayNbElements > 0)
                    {
                        if (ioVariable)
                        {
                            daArrayElement.IsaVarPhysicalVa = arrayVariable.IsaVarPhysicalVa + (UInt32)(currentElementsNumber * (long)arrayVariable.IsaVarObjectType.IsaSize
                                                            / (long)arrayVariable.IsaVarObjectType.ArrayNbElements);
                        }
                        else
                        {
                            BitArray theVA = new BitArray(BitConverter.GetBytes(daArrayElement.IsaVarVa));
                            theVA.Set(theVA.Length - 1, true);
                            var parseVA = new byte[theVA.Length];
                            theVA.CopyTo(parseVA, 0);
                            daArrayElement.IsaVarPhysicalVa = BitConverter.ToUInt32(parseVA, 0);
                        }
                    }
                    else
                    {
                        daArrayElement.IsaVarPhysicalVa = arrayVariable.IsaVarPhysicalVa;
                    }

                    // The count advances even when the element type is unknown, so the offsets of
                    // later elements stay correct.
                    currentElementsNumber++;
                    // The element type is looked up by the array's element type index, which is an
                    // int key.
                    daArrayElement.IsaVarObjectType = (IsaProType) isaProTypeTableList[(int) arrayVariable.IsaVarObjectType.ArrayIXLType];

                    if (daArrayElement.IsaVarObjectType == null)
                    {
                        Form1.OPCLog.Error("IsaVarObjectType is null, Type:" + arrayVariable.IsaVarObjectType.ArrayIXLType);
                        continue;
                    }

                    if (IsVariableSimpleInitField(daArrayElement, EnumAccessRights.READWRITEABLE, true))
                    {
                        Form1.OPCLog.Debug("CreateAVariableDimension: Item : " + arrayVariable.ItemId + "." + daArrayElement.Name + " has VA = " + daArrayElement.IsaVarVa + " has offset = " + daArrayElement.IsaVarVaOffsetIndirect);
                        if (daArrayElement.IsaVarIXLSimpleType == IsaVariableIXLSimpleType.IsaString)
                        {
                            if (arrayVariable.IsaVarObjectType.ArrayNbElements > 0)
                            {
                                // String elements get the array size divided by the element count.
                                daArrayElement.IsaVarSize = arrayVariable.IsaVarObjectType.IsaSize / arrayVariable.IsaVarObjectType.ArrayNbElements;
                            }
                        }

                        // Elements of a substituted parent are read-only and marked substituted.
                        if (substitutedParent)
                        {
                            daArrayElement.AccessRights = EnumAccessRights.READABLE;
                            daArrayElement.isSubstituted = true;
                        }
                        // Locked arrays collect element VAs for locking, and every array collects
                        // them in its access list.
                        if ((theLockBlockVaList != null) && (daArrayElement.isLockedByBlock))
                            theLockBlockVaList.Add(daArrayElement.IsaVarVa);
                        if (theBlockVaList != null)
                            theBlockVaList.Add(daArrayElement.IsaVarVa);
                        daArrayElement.ItemId = parentID + "." + daArrayElement.Name;
                        AddVariableToTree(parent, daArrayElement, theResource, nestedLevel);
                    }
                    else if (daArrayElement.IsaVarObjectType.DataType == DataStructureType.Array)
                    {
                        // Nested arrays and structures are expanded with the same parent and
                        // parentID, so their items sit beside the outer array's elements.
                        CreateArrayVariable(nestedLevel, daArrayElement, parent, parentID, ioVariable, complementSymbolsList, substitutedParent, theBlockVaList, theLockBlockVaList, theResource);
                    }
                    else if (daArrayElement.IsaVarObjectType.DataType == DataStructureType.Structure)
                    {
                        CreateStructureVariable(nestedLevel, daArrayElement, parent, ioVariable, complementSymbolsList, theBlockVaList, theLockBlockVaList, theResource);
                    }

                }
            }
            return currentElementsNumber;
        }

        private void CreateStructureVariable(Int32 nestedLevel, ZalveLiaDaAddressSpaceElement newStrucVariable, ZalveLiaDaAddressSpaceElement parent,
                                              Boolean ioVariable, Hashtable complementSymbolsList, List<UInt32> theBlockVaList,
                                              List<UInt32> theLockBlockVaList, ResourceDescriptor theResource)
        {
            // nestedLevel is raised so that AddVariableToTree walks one more parent when it builds
            // the item id for the VA table.
            nestedLevel++;
            newStrucVariable.IoMode = EnumIoMode.NONE;
            newStrucVariable.HasChildren = true;
            newStrucVariable.IsaVarSize = newStrucVariable.IsaVarObjectType.IsaSize;
            newStrucVariable.ItemId = parent.ItemId + "." + newStrucVariable.Name;

            var isFunctionBlock = isaProPOUTableList.ContainsValue(newStrucVariable.IsaVarObjectType.Name);
            isFunctionBlock |= isaProSysPOUTableList.ContainsValue(newStrucVariable.IsaVarObjectType.Name);

            // Function block instances are recorded by VA in the resource's FunctionBlockList. For
            // a repeated VA the first entry is kept and a warning is logged.
            if (isFunctionBlock)
            {
                var theFunctionBlock = theResource.FunctionBlockList;
                if (theFunctionBlock.ContainsKey(newStrucVariable.IsaVarVa) == false)
                {
                    theFunctionBlock.Add(newStrucVariable.IsaVarVa, newStrucVariable.ItemId);
                }
                else
                {
                    Form1.OPCLog.Warn("Unusual Function Block construct : " + newStrucVariable.ItemId);
                }
            }
            var isBreakinFb = false;

            // __STEPPINGINFO goes under resource management and _io_ structures under the directly
            // represented variable branch, in both cases only with management variables. Without
            // them, the structure and its fields are skipped.
            if (newStrucVariable.Name.Equals("__STEPPINGINFO", StringComparison.OrdinalIgnoreCase))
            {
                isBreakinFb = true;
                if (managementVariable)
                {
                    newStrucVariable.ItemId = daResourceManagement.ItemId + "." + newStrucVariable.Name;
                    AddVariableToTree(daResourceManagement, newStrucVariable, theResource, nestedLevel);
                }
                else
                {
                    return;
                }
            }
            else if (newStrucVariable.Name.StartsWith("_io_", StringComparison.OrdinalIgnoreCase))
            {
                if (managementVariable)
                {
                    newStrucVariable.ItemId = daDRVariable.ItemId + "." + newStrucVariable.Name;
                    AddVariableToTree(daDRVariable, newStrucVariable, theResource, nestedLevel);
                }
                else
                {
                    return;
                }
            }
            else
            {
                AddVariableToTree(parent, newStrucVariable, theResource, nestedLevel);
            }

            // SFC step and transition structures record item id → VA for GetVaOfSfcVariable,
            // replacing any earlier entry.
            if ((newStrucVariable.IsaVarObjectType.Name.Contains("_TRANSITION_TYPE")) || (newStrucVariable.IsaVarObjectType.Name.Contains("_STEP_TYPE")))
            {
                if (isaProSfcRelatedTableList.Contains(newStrucVariable.ItemId))
                {
                    isaProSfcRelatedTableList[newStrucVariable.ItemId] = newStrucVariable.IsaVarVa;
                }
                else
                {
                    isaProSfcRelatedTableList.Add(newStrucVariable.ItemId, newStrucVariable.IsaVarVa);
                }
            }

            // Each field becomes a child of the structure element, unlike array elements, which
            // are flattened into the parent.
            var vaList = newStrucVariable.IsaVarObjectType.GetChildrenFields();
            foreach (IsaProFieldOfComplexType element in vaList)
            {
                var substituted = false;

                var daStructElement = new ZalveLiaDaAddressSpaceElement();
                daStructElement.Name = element.Name.ToLowerInvariant();
                daStructElement.IsaProjectElement = EnumIsaProjectElement.VARIABLE;
                daStructElement.IsaTargetResNb = newStrucVariable.IsaTargetResNb;
                daStructElement.IsaVarMemory = newStrucVariable.IsaVarMemory;
                daStructElement.isLockedByBlock = newStrucVariable.isLockedByBlock;
                daStructElement.ItemId = newStrucVariable.ItemId + "." + daStructElement.Name;

                // Field VA = structure VA + field offset, unless the structure is indirect
                // (UInt32.MaxValue).
                if (newStrucVariable.IsaVarVa != UInt32.MaxValue)
                {
                    daStructElement.IsaVarVa = newStrucVariable.IsaVarVa + element.VAOffset;
                }
                else
                {
                    daStructElement.IsaVarVa = UInt32.MaxValue;
                }

                daStructElement.IsaDirection = element.Direction;

                daStructElement.IsaVarVaIndirect = newStrucVariable.IsaVarVaIndirect;

                daStructElement.IsaBlockVa = newStrucVariable.IsaBlockVa;
                daStructElement.IsaBlockSize = newStrucVariable.IsaBlockSize;
                // The vafbinst field of __STEPPINGINFO gives the resource's BreakInFbVA; only the
                // first one found is kept.
                if (isBreakinFb && (element.Name.ToLowerInvariant().Contains("vafbinst")))
                {
                    if (theResource.BreakInFbVA == 0)
                    {
                        theResource.BreakInFbVA = daStructElement.IsaVarVa;
                    }
                    else
                    {
                        Form1.OPCLog.Error("CreateStructureVariable : Duplicate __SteppingInfo.vafbinst");
                    }
                }

                // Physical VAs follow the same rules as for arrays: internal fields take the
                // bit-31 form, and I/O fields of a structure that has a physical VA add their
                // offset to it.
                if (daStructElement.IsaVarMemory == EnumIsaVarMemory.INTERNAL)
                {
                    var theVA = new BitArray(BitConverter.GetBytes(daStructElement.IsaVarVa));
                    theVA.Set(theVA.Length - 1, true);
                    var parseVA = new byte[theVA.Length];
                    theVA.CopyTo(parseVA, 0);
                    daStructElement.IsaVarPhysicalVa = BitConverter.ToUInt32(parseVA, 0);
                }
                else if (ioVariable)
                {
                    daStructElement.IsaVarPhysicalVa = newStrucVariable.IsaVarPhysicalVa + element.VAOffset;
                }
                else
                {
                    BitArray theVA = new BitArray(BitConverter.GetBytes(daStructElement.IsaVarVa));
                    theVA.Set(theVA.Length - 1, true);
                    var parseVA = new byte[theVA.Length];
                    theVA.CopyTo(parseVA, 0);
                    daStructElement.IsaVarPhysicalVa = BitConverter.ToUInt32(parseVA, 0);
                }

                daStructElement.IsaNetwork = newStrucVariable.IsaNetwork;
                if (IsaOpcServer.myParams.IsAnIpNetwork(daStructElement.IsaNetwork))
                {
                    daStructElement.IsaTargetIp = newStrucVariable.IsaTargetIp;
                }
                else
                {
                    daStructElement.IsaRSIParameter = newStrucVariable.IsaRSIParameter;
                    daStructElement.IsaTargetRsiAddress = newStrucVariable.IsaTargetRsiAddress;
                }

                daStructElement.IsaVarObjectType = element.FieldType;

                //Is Complement file understood and is a typVA symbol
                if (daStructElement.IsaVarObjectType.Name == "__TYPVA")
                {
                    substituted = true;
                    string itemId = newStrucVariable.ItemId + "." + daStructElement.Name;
                    SubstituteSymbolData(itemId, daStructElement, complementSymbolsList);
                }

                // Fields of a substituted structure are substituted too, with the indirect offset
                // accumulated.
                if (newStrucVariable.isSubstituted)
                {
                    substituted = true;
                    daStructElement.isSubstituted = true;
                    daStructElement.IsaVarVaOffsetIndirect = newStrucVariable.IsaVarVaOffsetIndirect + element.VAOffset;
                    string itemId = newStrucVariable.ItemId + "." + daStructElement.Name;
                    Log.InfoFine(Form1.OPCLog, "Substituted Structure Element : " + itemId);
                }

                if (IsVariableSimpleInitField(daStructElement, EnumAccessRights.READWRITEABLE, true))
                {
                    Form1.OPCLog.Debug("CreateStructureVariable: Item : " + newStrucVariable.ItemId + "." + daStructElement.Name + " has VA = " + daStructElement.IsaVarVa + " has offset = " + daStructElement.IsaVarVaOffsetIndirect);

                    // String fields with a declared size get that size plus 3.
                    if ((daStructElement.IsaVarIXLSimpleType == IsaVariableIXLSimpleType.IsaString) && (element.FieldStringSize > 0))
                    {
                        daStructElement.IsaVarSize = element.FieldStringSize + 3;
                    }


                    // Substituted fields are read-only.
                    if (substituted)
                    {
                        daStructElement.AccessRights = EnumAccessRights.READABLE;
                    }
                    if ((theLockBlockVaList != null) && (daStructElement.isLockedByBlock))
                        theLockBlockVaList.Add(daStructElement.IsaVarVa);
                    if (theBlockVaList != null)
                        theBlockVaList.Add(daStructElement.IsaVarVa);

                    AddVariableToTree(newStrucVariable, daStructElement, theResource, nestedLevel);
                }
                else if (daStructElement.IsaVarObjectType.DataType == DataStructureType.Array)
                {
                    CreateArrayVariable(nestedLevel, daStructElement, newStrucVariable, newStrucVariable.ItemId, ioVariable, complementSymbolsList, substituted, theBlockVaList, theLockBlockVaList, theResource);
                }
                else if (daStructElement.IsaVarObjectType.DataType == DataStructureType.Structure)
                {
                    CreateStructureVariable(nestedLevel, daStructElement, newStrucVariable, ioVariable, complementSymbolsList, theBlockVaList, theLockBlockVaList, theResource);
                }

            }
        }

        /// <summary>
        ///     Create the rsi threads and their request queues. One rsi thread for each remote rsi client.
        /// </summary>
        private void CreateTheRsiThreads(string projectName)
        {
            // One SerialPort per port name, shared by every RSI config that uses that port.
            Dictionary<string, SerialPort> portList = new Dictionary<string, SerialPort>();
            //Start a new rsi thread
            foreach (RsiConfig anRsiConfig in rsiConfigList)
            {
                //Add or find SerialPort to object to ensure the SerialPort setting to match the pipe setting
                SerialPort serialPort = null;
                // The baud rate of the first config on a port decides the SerialPort's settings;
                // later configs on the same port reuse it unchanged.
                if (portList.ContainsKey(anRsiConfig.RsiParameter.port) == false)
                {
                    try
                    {
                        // The SerialPort constructor rejects an invalid name or baud rate with
                        // ArgumentException or one of its subclasses; that config then gets no
                        // thread.
                        serialPort = new SerialPort(anRsiConfig.RsiParameter.port, (int)anRsiConfig.RsiParameter.baudrate);
                    }
                    catch (ArgumentException e)
                    {
                        Form1.OPCLog.Error("CreateTheRsiThreads : Invalid serial parameters for port " + anRsiConfig.RsiParameter.port + " of config " + anRsiConfig.ConfigName + ", no RSI thread created", e);
                        continue;
                    }
                    portList.Add(anRsiConfig.RsiParameter.port, serialPort);
                }
                else
                {
                    serialPort = portList[anRsiConfig.RsiParameter.port];
                }

                // One read manager thread per RsiConfig, given that config's queues, resources,
                // RSI parameters, byte order, memory model and password.
                var rsiThread = new IsaRsiReadManagerThread(serialPort, TheCreator,
                                                            projectName,
                                                            anRsiConfig.TargetName, anRsiConfig.ConfigName,
                                                            anRsiConfig.MyRsiReadManagerQueue,
                                                            anRsiConfig.MyRsiOtherRequestQueue,
                                                            threadRefreshRate, anRsiConfig.ResourceList,
                                                            anRsiConfig.RsiParameter,
                                                            anRsiConfig.TargetIsBigEndian,
                                                            anRsiConfig.TargetIsMemoryLarge,
                                                            myParams, this, anRsiConfig.ConfigPassword, anRsiConfig.TargetRsiAddress);

                // The read-manager queue is linked to its thread, and the creator stores the pair.
                anRsiConfig.MyRsiReadManagerQueue.SetCommThread(rsiThread);
                TheCreator.PersistRSIResourceManagerThread(anRsiConfig.MyRsiReadManagerQueue, rsiThread);
            }

            // Ports are handed to the creator only after all threads are built.
            ICollection portsColl = portList.Values;
            foreach (SerialPort port in portsColl)
            {
                TheCreator.PersistRSISerialPortHandler(port);
            }
        }


        /// <summary>
        ///     Check the initialization of the variable to test if substitution is possible
        /// </summary>
        /// <param name="variableToBeAdded">Variable to be added</param>
        /// <param name="variableAccess">Access right for the OPC item</param>
        /// <param name="varPolled">Polled or Direct</param>
        /// <returns>True if the field was initialized, False if not</returns>
        private bool IsVariableSimpleInitField(ZalveLiaDaAddressSpaceElement variableToBeAdded, EnumAccessRights variableAccess, bool varPolled)
        {
            // Only single (non-structured) types with a known PLC type that is not a block become
            // simple items. The result tells callers whether to add a leaf or to expand the item.
            var isInitialized = false;
            if (variableToBeAdded.IsaVarObjectType != null)
            {
                if ((variableToBeAdded.IsaVarObjectType.DataType == DataStructureType.Single)
                    && (variableToBeAdded.IsaVarObjectType.PlcType != IsaVariableIXLSimpleType.IsaUnknown)
                    && (variableToBeAdded.IsaVarObjectType.PlcType != IsaVariableIXLSimpleType.IsaBlock))
                {
                    // Access rights, poll or report mode, PLC type and size are set only when the
                    // type qualifies; a false return leaves the item untouched.
                    variableToBeAdded.AccessRights = variableAccess;
                    if (varPolled)
                    {
                        variableToBeAdded.IoMode = EnumIoMode.POLL;
                    }
                    else
                    {
                        variableToBeAdded.IoMode = EnumIoMode.REPORT;
                    }
                    variableToBeAdded.IsaVarIXLSimpleType = variableToBeAdded.IsaVarObjectType.PlcType;
                    variableToBeAdded.IsaVarSize = variableToBeAdded.IsaVarObjectType.IsaSize;
                    // PLC types map to .NET types: TIME to UInt32, DATE to DateTime, LWORD to
                    // UInt64. A type without a case keeps the item's earlier Datatype.
                    switch (variableToBeAdded.IsaVarIXLSimpleType)
                    {
                        case IsaVariableIXLSimpleType.IsaBool:
                            variableToBeAdded.Datatype = typeof(bool);
                            break;
                        case IsaVariableIXLSimpleType.IsaDint:
                            variableToBeAdded.Datatype = typeof(Int32);
                            break;
                        case IsaVariableIXLSimpleType.IsaSint:
                            variableToBeAdded.Datatype = typeof(SByte);
                            break;
                        case IsaVariableIXLSimpleType.IsaReal:
                            variableToBeAdded.Datatype = typeof(float);
                            break;
                        case IsaVariableIXLSimpleType.IsaString:
                            variableToBeAdded.Datatype = typeof(string);
                            break;
                        case IsaVariableIXLSimpleType.IsaUsint:
                            variableToBeAdded.Datatype = typeof(byte);
                            break;
                        case IsaVariableIXLSimpleType.IsaInt:
                            variableToBeAdded.Datatype = typeof(Int16);
                            break;
                        case IsaVariableIXLSimpleType.IsaUint:
                            variableToBeAdded.Datatype = typeof(UInt16);
                            break;
                        case IsaVariableIXLSimpleType.IsaUdint:
                            variableToBeAdded.Datatype = typeof(UInt32);
                            break;
                        case IsaVariableIXLSimpleType.IsaLint:
                            variableToBeAdded.Datatype = typeof(Int64);
                            break;
                        case IsaVariableIXLSimpleType.IsaUlint:
                            variableToBeAdded.Datatype = typeof(UInt64);
                            break;
                        case IsaVariableIXLSimpleType.IsaLreal:
                            variableToBeAdded.Datatype = typeof(double);
                            break;
                        case IsaVariableIXLSimpleType.IsaTime:
                            variableToBeAdded.Datatype = typeof(UInt32);
                            break;
                        case IsaVariableIXLSimpleType.IsaDate:
                            variableToBeAdded.Datatype = typeof(DateTime);
                            break;
                        case IsaVariableIXLSimpleType.IsaLword:
                            variableToBeAdded.Datatype = typeof(UInt64);
                            break;
                    }
                    isInitialized = true;
                }
            }

            return isInitialized;
        }

        private void InitFieldManagementVariable(ZalveLiaDaAddressSpaceElement variableToBeAdded, EnumAccessRights variableAccess, Boolean varPolled, String Type)
        {
            // Type strings match exactly and case-sensitively. A string with no branch, such as
            // 'UINT32', leaves Datatype unchanged.
            variableToBeAdded.AccessRights = variableAccess;
            if (varPolled)
            {
                variableToBeAdded.IoMode = EnumIoMode.POLL;
            }
            else
            {
                variableToBeAdded.IoMode = EnumIoMode.REPORT;
            }

            //Check the data type of the variable
            if (Type.Equals("STRING"))
            {
                variableToBeAdded.Datatype = typeof(string);
            }
            else if (Type.Equals("BOOL"))
            {
                variableToBeAdded.Datatype = typeof(Boolean);
            }
            else if (Type.Equals("UDINT"))
            {
                variableToBeAdded.Datatype = typeof(UInt32);
            }
            else if (Type.Equals("UINT"))
            {
                variableToBeAdded.Datatype = typeof(UInt16);
            }
            else if (Type.Equals("SINT"))
            {
                variableToBeAdded.Datatype = typeof(SByte);
            }
            else if (Type.Equals("REAL"))
            {
                variableToBeAdded.Datatype = typeof(float);
            }
            else if (Type.Equals("DINT"))
            {
                variableToBeAdded.Datatype = typeof(Int32);
            }

        }

        /// <summary>
        ///     Return the configuration password from the MDB file
        /// </summary>
        /// <param name="nameConfig">name of the configuration</param>
        /// <param name="projectPath">path to the project directory</param>
        /// <returns></returns>
        private string GetConfigPassword(String nameConfig, String projectPath)
        {
            // Returns the password from the last non-null row, or an empty string when there is
            // none or the read fails.
            var configPassword = "";
            try
            {
                OleDbConnection theConnection = GetMdbConnection(projectPath);

                string sql = "SELECT Configurations.Password FROM Configurations WHERE Configurations.Name = ?";
                var cmd = new OleDbCommand(sql, theConnection);
                cmd.Parameters.AddWithValue("?", nameConfig);
                try
                {
                    theConnection.Open();

                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (aReader.IsDBNull(0) == false)
                        {
                            configPassword = aReader.GetString(0);
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetConfigPassword of " + nameConfig + ": OleDbException:", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetConfigPassword of " + nameConfig + ": InvalidCastException:", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetConfigPassword of " + nameConfig + ": Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "5");
            }
            return configPassword;
        }

        /// <summary>
        ///     Return the endian from the MDB file
        /// </summary>
        /// <param name="nameConfig">name of the configuration</param>
        /// <param name="projectPath">path to the project directory</param>
        /// <param name="nameTarget">name of the target</param>
        /// <returns>true if the target is big endian, false if little endian</returns>
        private Boolean GetTargetEndian(String nameConfig, String projectPath, String nameTarget)
        {
            // A non-zero ByteOrder means big-endian. A missing row, a NULL or a read error gives
            // little-endian.
            int endianValue = 0;
            try
            {
                // The name may come from the symbol table header, so NUL padding is removed.
                if (nameTarget.Contains("\0"))
                {
                    nameTarget = nameTarget.Replace("\0", "");
                }

                OleDbConnection theConnection = GetMdbConnection(projectPath);
                string sql = "SELECT Target.ByteOrder FROM Target WHERE Target.Name = ?";
                var cmd = new OleDbCommand(sql, theConnection);
                cmd.Parameters.AddWithValue("?", nameTarget);
                try
                {
                    theConnection.Open();

                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (aReader.IsDBNull(0) == false)
                        {
                            endianValue = aReader.GetInt32(0);
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetTargetEndian of " + nameConfig + ": OleDbException:", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetTargetEndian of " + nameConfig + ": InvalidCastException:", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetTargetEndian of " + nameConfig + ": Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "6");
            }

            // Convert to boolean
            return endianValue != 0;
        }

        /// <summary>
        ///     return MS Access Connection object
        /// </summary>
        /// <param name="projectPath"> Path of the top ZalveLia configuration Folder </param>
        /// <returns> OleDbConnection </returns>
        private OleDbConnection GetMdbConnection(string projectPath)
        {
            OleDbConnection myAccessConn = null;
            try
            {
                // Builds a Jet OLE DB connection string for '<project>\PrjLibrary.mdb' with the
                // database password from MDB_Password. The connection is returned closed, and
                // every caller opens and closes it itself.
                var theMdbPassword = new MDB_Password();
                string mdbPassword = theMdbPassword.GetMdbPassword(projectPath, myParams);
                var myAccessConnectString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
                myAccessConnectString += projectPath;
                myAccessConnectString += "\\PrjLibrary.mdb";
                myAccessConnectString += ";Persist Security Info=False;Jet OLEDB:Database Password=";
                myAccessConnectString += mdbPassword;

                myAccessConn = new OleDbConnection(myAccessConnectString);
            }
            catch (ArgumentException)
            {
                // An ArgumentException from the connection string is logged and rethrown; callers
                // catch it without logging it again.
                Form1.OPCLog.Error("GetMdbConnection : Cannot read the password protected MDB, review your installation procedure.");
                throw;
            }
            return myAccessConn;
        }

        private ProjectDataBaseVersion GetProjectVersion(string projectPath)
        {
            // The last non-null DBVersion row wins. A missing row or any error gives null, which
            // CreateZalveLiaProjectsTree treats as no readable database.
            ProjectDataBaseVersion projectVersion = null;
            try
            {
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                string sql = "SELECT Project.DBVersion FROM Project";
                var cmd = new OleDbCommand(sql, theConnection);
                try
                {
                    theConnection.Open();

                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (aReader.IsDBNull(0) == false)
                        {
                            string theVersion = aReader.GetString(0);
                            projectVersion = new ProjectDataBaseVersion(theVersion);
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetProjectVersion  : OleDbException:", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetProjectVersion  : InvalidCastException:", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetProjectVersion  : Generic error, make sure Microsoft.Jet.OLEDB is registered.", e);
                OpcCrashDump.CreateMiniDump(ToString() + "7");
            }
            return projectVersion;
        }

        /// <summary>
        ///     Return the target memory model
        /// </summary>
        /// <param name="nameConfig">name of the configuration</param>
        /// <param name="projectPath">path to the project directory</param>
        /// <param name="nameTarget">name of the target</param>
        /// <returns>true if the target model value is not 0 (large memory), false otherwise</returns>
        private Boolean GetTargetMemoryModel(String nameConfig, String projectPath, String nameTarget)
        {
            // A non-zero Model means large memory; missing or unreadable values give false. The
            // query has its own generic handler as well.
            int memoryModel = 0;
            try
            {
                if (nameTarget.Contains("\0"))
                {
                    nameTarget = nameTarget.Replace("\0", "");
                }

                OleDbConnection theConnection = GetMdbConnection(projectPath);
                string sql = "SELECT Target.Model FROM Target WHERE Target.Name = ?";
                var cmd = new OleDbCommand(sql, theConnection);
                cmd.Parameters.AddWithValue("?", nameTarget);
                try
                {
                    theConnection.Open();

                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (aReader.IsDBNull(0) == false)
                        {
                            memoryModel = aReader.GetInt32(0);
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetTargetMemoryModel of " + nameConfig + ": OleDbException:", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetTargetMemoryModel of " + nameConfig + ": InvalidCastException:", e);
                }
                catch (OutOfMemoryException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    Form1.OPCLog.Error("GetTargetMemoryModel of " + nameConfig + ": Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                    OpcCrashDump.CreateMiniDump(ToString() + "8");
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetTargetMemoryModel of " + nameConfig + ": Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "9");
            }

            // Convert to boolean
            return memoryModel != 0;
        }

        /// <summary>
        ///     Return a list of all the system POU
        /// </summary>
        /// <param name="nameConfig">name of the configuration</param>
        /// <param name="projectPath">path to the project directory</param>
        /// <returns>list of the system POU names</returns>
        private Hashtable GetListOfSystemPOU(String nameConfig, String projectPath)
        {
            // Names of POUs matching the fixed RefPOUtype and RefLocalization values, keyed 0, 1,
            // 2 and so on; only the values are searched. The query does not depend on nameConfig,
            // which appears only in log messages.
            var sysPouList = new Hashtable(); // List to be return
            try
            {
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                string strSQL = "SELECT POUs.Name FROM POUs WHERE POUs.RefPOUtype = 3 AND POUs.RefLocalization = 5";
                var cmd = new OleDbCommand(strSQL, theConnection);
                try
                {
                    theConnection.Open();

                    var aReader = cmd.ExecuteReader();
                    var buffer = "BadFood";
                    var index = 0;
                    while (aReader.Read())
                    {
                        if (aReader.IsDBNull(0) == false)
                        {
                            buffer = aReader.GetString(0);
                        }
                        if (buffer.Length > 0)
                        {
                            sysPouList.Add(index, buffer);
                            index++;
                        }
                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetListOfSystemPOU of " + nameConfig + ": OleDbException:", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetListOfSystemPOU of " + nameConfig + ": InvalidCastException:", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetListOfSystemPOU of " + nameConfig + ": Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "10");
            }
            return sysPouList;
        }

        /// <summary>
        ///     Return the RSI parameters for a given network
        /// </summary>
        /// <param name="projectPath"> configuration used </param>
        /// <returns> all the RSI parameters for a specific netName </returns>
        public virtual netParamRSI GetRsiParameters(String projectPath, String netName, String netInstanceName, String configurationName)
        {
            // Starts from the netParamRSI defaults and overwrites each known parameter from rows
            // of this network, instance and config. Unknown names are ignored, and a later row
            // with the same name wins.
            var rsiParameter = new netParamRSI();
            try
            {
                if (netName.Contains("\0"))
                {    //replace bad caracters from netname
                    netName = netName.Replace("\0", "");
                }
                OleDbConnection theConnection = GetMdbConnection(projectPath);
                try
                {
                    string sql = "SELECT Network.Name, [DPM Network].Name, Connections.RefConfiguration, [Instance of Net parameters].Value, Configurations.Name, [Net Parameters].Name, [Net Parameters].SingleTextLine, [Net Parameters].Default ";
                    sql += "FROM (((Network INNER JOIN (Connections INNER JOIN [DPM Network] ON Connections.RefDPMNetwork = [DPM Network].RefDPMNetwork) ON Network.RefNet = [DPM Network].RefNet) INNER JOIN Configurations ON Connections.RefConfiguration = Configurations.RefConfiguration) ";
                    sql += "INNER JOIN [Net Parameters] ON Network.RefNet = [Net Parameters].RefNet) INNER JOIN [Instance of Net parameters] ON ([Instance of Net parameters].RefDPMNetwork = [DPM Network].RefDPMNetwork) AND ([Net Parameters].RefNetParameters = [Instance of Net parameters].RefNetParameters) ";
                    sql += "WHERE (((Network.Name)=?) AND (([DPM Network].Name)=?) AND ((Configurations.Name)=?)) ORDER BY Network.Name, [DPM Network].Name;";

                    var cmd = new OleDbCommand(sql, theConnection);
                    cmd.Parameters.AddWithValue("?", netName);
                    cmd.Parameters.AddWithValue("?", netInstanceName);
                    cmd.Parameters.AddWithValue("?", configurationName);
                    theConnection.Open();
                    var aReader = cmd.ExecuteReader();
                    while (aReader.Read())
                    {
                        if (!aReader.IsDBNull(0))
                        {
                            string paraName = aReader["Net Parameters.Name"].ToString();
                            string paraValue = aReader["Value"].ToString();
                            if (paraName == "Port")
                            {
                                rsiParameter.port = paraValue;
                            }
                            if (paraName == "BaudRate")
                            {
                                // Numeric parameters go through Convert. A non-numeric value
                                // throws, reaches the generic handler, and the parameters filled
                                // so far are returned.
                                rsiParameter.baudrate = Convert.ToUInt32(paraValue);
                            }
                            if (paraName == "StopBit")
                            {
                                rsiParameter.stopbit = Convert.ToUInt16(paraValue);
                            }
                            if (paraName == "HardwareFlowControl")
                            {
                                rsiParameter.flowcontrol = false;
                                // Only 'true' or 'TRUE' turn hardware flow control on.
                                if (paraValue == "true" || paraValue == "TRUE")
                                {
                                    rsiParameter.flowcontrol = true;
                                }
                            }
                            // Parity keeps only the first character, so 'Even' gives 'E'.
                            if ((paraName == "Parity") && (paraValue.Length > 0))
                            {
                                char[] parityValue = new char[paraValue.Length];
                                StringReader theString = new StringReader(paraValue);
                                theString.Read(parityValue, 0, 1);
                                rsiParameter.parity = parityValue[0];
                            }

                        }
                        else
                        {
                            Form1.OPCLog.Error("GetRsiParameters : Could not read RefNet value");
                            return rsiParameter;
                        }

                    }
                    aReader.Close();
                }
                catch (OleDbException e)
                {
                    Form1.OPCLog.Error("GetRsiParameters : OleDbException : ", e);
                }
                catch (InvalidCastException e)
                {
                    Form1.OPCLog.Error("GetRsiParameters : InvalidCastException : ", e);
                }
                finally
                {
                    theConnection.Close();
                }
            }
            catch (ArgumentException)
            {
                //Possible cause : The database MDB file is corrupt
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetRsiParameters : Generic error, make sure Microsoft.Jet.OLEDB is registered", e);
                OpcCrashDump.CreateMiniDump(ToString() + "11");
            }
            return rsiParameter;
        }

        protected virtual string GetNetworkQueryString(String netName, String configurationName)
        {
            // The network and config names are placed in the text in double quotes. Rows come
            // ordered by network, instance, parameter Order and parameter reference, which fixes
            // the order of the addresses GetIpAddresses returns.
            var sql = "SELECT Network.Name, [DPM Network].Name, Connections.RefConfiguration, ConnectPara.Name, [Instance of ConnectPara].Value, [Instance of ConnectPara].Order, ConnectPara.RefConnectPara, Configurations.Name ";
            sql += "FROM ((Network INNER JOIN (([Instance of ConnectPara] INNER JOIN Connections ON [Instance of ConnectPara].RefConnection = Connections.RefConnection) INNER JOIN [DPM Network] ON Connections.RefDPMNetwork = [DPM Network].RefDPMNetwork) ON Network.RefNet = [DPM Network].RefNet) ";
            sql += "INNER JOIN ConnectPara ON (Network.RefNet = ConnectPara.RefNet) AND ([Instance of ConnectPara].RefConnectPara = ConnectPara.RefConnectPara)) ";
            sql += "INNER JOIN Configurations ON Connections.RefConfiguration = Configurations.RefConfiguration WHERE Network.Name= \"" + netName + "\" AND Configurations.Name= \"" + configurationName + "\" ";
            sql += "ORDER BY Network.Name, [DPM Network].Name, [Instance of ConnectPara].Order, ConnectPara.RefConnectPara;";
            return sql;
        }

        /// <summary>
        ///     Retrieve the memory and the physical VA of a given variable from its __PHY_ symbol
        /// </summary>
        /// <param name="varMemory">Variable[INPUT/OUTPUT/INTERNAL]</param>
        /// <param name="varPhysicalVa">Physical VA</param>
        /// <param name="variableName">The thing itself</param>
        /// <param name="varVa">VA to be looked-up in the table</param>
        private void GetMemoryAndPhysicalVa(ref EnumIsaVarMemory varMemory, ref UInt32 varPhysicalVa, string variableName, uint varVa)
        {
            // Looks up '__phy_<name>-<POU index>' in the __PHY_ index that
            // ReadSymbolTableOfResource built.
            var physicalName = "__PHY_" + variableName;
            physicalName = physicalName.ToLowerInvariant();

            var varPhysical = false;
            if (isaSymPhysicalTableList.ContainsKey(physicalName))
            {
                var physicalSymbolEntry = isaSymPhysicalTableList[physicalName] as string;
                varPhysical = true;
                // Among the fields after the name, position 1 holds the hexadecimal physical VA
                // and position 6 the memory letter.
                var typeString = physicalSymbolEntry.Substring(physicalSymbolEntry.IndexOf(",") + 1);
                for (var i = 0; i < MaxVarFieldComma; i++)
                {
                    switch (i)
                    {
                        case 1:
                            //Get physical variable Va
                            if (typeString.Contains(","))
                            {
                                varPhysicalVa = Convert.ToUInt32(typeString.Substring(0, typeString.IndexOf(",")), 16);
                            }
                            break;
                        case 6:
                            //Get Memory variable[INPUT/OUTPUT]
                            if (typeString.Contains(","))
                            {
                                var symbolStorage = typeString.Substring(0, typeString.IndexOf(","));
                                Boolean memorySection = false;
                                if (String.Equals(symbolStorage, "I", StringComparison.OrdinalIgnoreCase))
                                {
                                    varMemory = EnumIsaVarMemory.INPUT;
                                    memorySection = true;
                                }
                                else if (String.Equals(symbolStorage, "O", StringComparison.OrdinalIgnoreCase))
                                {
                                    varMemory = EnumIsaVarMemory.OUTPUT;
                                    memorySection = true;

                                }
                                else
                                {
                                    varMemory = EnumIsaVarMemory.INTERNAL;
                                }

                                // An internal entry without a physical VA gets the variable's VA
                                // with bit 31 set.
                                if (!memorySection && (varPhysicalVa == 0))
                                {
                                    //Get the variable Va on 32-bit field
                                    var symbolVa = new BitArray(BitConverter.GetBytes(varVa));
                                    //Set the first most significant bit on the first byte
                                    symbolVa.Set(symbolVa.Length - 1, true);

                                    var parseVa = new byte[symbolVa.Length];
                                    symbolVa.CopyTo(parseVa, 0);

                                    varPhysicalVa = BitConverter.ToUInt32(parseVa, 0);

                                }
                            }
                            break;
                    }
                    //Get to the next element of the correctly [VARIABLE] parameter line
                    if (!typeString.Contains(","))
                    {
                        break;
                    }
                    typeString = typeString.Substring(typeString.IndexOf(",") + 1);
                }
            }
            // Without a __PHY_ entry the variable is INTERNAL, and the caller's physical VA stays
            // as passed.
            if (varPhysical == false)
            {
                varMemory = EnumIsaVarMemory.INTERNAL;
            }



        }

        /// <summary>
        ///     Search through the Complement table and substitute OPC item data
        /// </summary>
        /// <param name="itemName"> Name of OPC item </param>
        /// <param name="variableField"> Name, Va, type, of variable</param>
        /// <param name="complementSymbolsList"> Table for search of OPC item </param>
        private void SubstituteSymbolData(string itemName, ZalveLiaDaAddressSpaceElement variableField, Hashtable complementSymbolsList)
        {
            // Scans the keys for one equal to itemName, giving the same result as a direct lookup.
            var CompareKeys = complementSymbolsList.Keys;

            try
            {
                foreach (string theKey in CompareKeys)
                {
                    if (theKey == itemName)
                    {
                        var symbolVa = (ZalveLiaDaAddressSpaceElement)complementSymbolsList[theKey];
                        // A complement VA of UInt32.MaxValue makes the field indirect: its own VA
                        // moves to IsaVarVaIndirect and its VA becomes UInt32.MaxValue. Otherwise
                        // the complement VA replaces the field's VA.
                        if (symbolVa.IsaVarVa == UInt32.MaxValue)
                        {
                            variableField.IsaVarVaIndirect = variableField.IsaVarVa;
                            variableField.IsaVarVa = UInt32.MaxValue;
                            Log.InfoFine(Form1.OPCLog, "SubstituteSymbolData : typVA : " + itemName + ", is an indirect read");
                        }
                        else
                        {
                            variableField.IsaVarVa = symbolVa.IsaVarVa;
                            Log.InfoFine(Form1.OPCLog, "SubstituteSymbolData : typSimple : " + itemName + ", assigned to VA=0x" + symbolVa.IsaVarVa.ToString("X"));
                        }
                        variableField.IsaVarMemory = symbolVa.IsaVarMemory;
                        // The type is found by name among this table's types; an unknown name
                        // gives a fresh IsaProType.
                        variableField.IsaVarObjectType = GetTypeFromName(symbolVa.IsaVarObjectType.Name);
                        variableField.AccessRights = symbolVa.AccessRights;
                        variableField.isSubstituted = true;
                        break;
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch(Exception e)
            {
                Form1.OPCLog.Error("SubstituteSymbolData Exception: " + e.Message);
                throw;
            }
        }

        private IsaProType GetTypeFromName(string typeName)
        {
            // A linear search by exact name; no match returns a new empty type rather than null.
            var CompareKeys = isaProTypeTableList.Values;
            foreach (IsaProType theType in CompareKeys)
            {
                if (theType.Name == typeName)
                {
                    return theType;
                }
            }

            return new IsaProType();
        }

        private void AddVariableToTree(ZalveLiaDaAddressSpaceElement theTreeBranch, ZalveLiaDaAddressSpaceElement theVariableLeaf, ResourceDescriptor theResourceInfo, int nestedLevel)
        {
            // _io_ leaves whose VA already belongs to a structure or array block are not added.
            if ((theVariableLeaf.isDRV) && (IsInStructOrArrayBlock(theVariableLeaf.IsaVarVa, theResourceInfo)))
            {
                return;
            }

            // AddOrChangeChild's result picks the counter: true counts as added, false as updated.
            if (theTreeBranch.AddOrChangeChild(theVariableLeaf))
                TouchAddedItemStatistics(theVariableLeaf);
            else
                TouchUpdatedItemStatistics(theVariableLeaf);

            // The VA table's item id walks nestedLevel parents up from the leaf. Leaf 'x' in
            // structure 's' at level 1 gives 's.x', and a top-level variable keeps its own name,
            // such as 'motor/speed'.
            string itemId = theVariableLeaf.Name;
            AddressSpaceElement aBranch = theVariableLeaf.GetParent();
            for (var i = 0; i < nestedLevel; i++)
            {
                itemId = itemId.Insert(0, ".");
                itemId = itemId.Insert(0, aBranch.Name);
                aBranch = aBranch.GetParent();
            }
            itemId = itemId.ToLower();

            // Only leaves are recorded. Substituted leaves are counted separately because their VA
            // may repeat another item's. Otherwise, for a repeated VA the first item id is kept
            // and a warning is logged.
            if (!theVariableLeaf.HasChildren)
            {
                var thisOpcTable = theResourceInfo.VariableList;
                var thisVa = theVariableLeaf.IsaVarVa;

                bool addToRegularVaList = true;
                if (theVariableLeaf.isSubstituted)
                {
                    //Not to be counted as original variable because can be duplicate
                    addToRegularVaList = false;
                    theResourceInfo.SubstitutedVarCount++;
                }

                if (addToRegularVaList)
                {
                    if (thisOpcTable.ContainsKey(thisVa) == false)
                    {
                        thisOpcTable.Add(thisVa, itemId);
                    }
                    else
                    {
                        Form1.OPCLog.Warn("AddVariableToTree : Duplicate VA: 0x" + thisVa.ToString("X") + " for variables : " + thisOpcTable[thisVa] + " and : " + itemId);
                    }
                }
            }
        }

        public void AddResourceAndConfig(IProjectDescriptor theProjectInfo, ResourceDescriptor theResourceInfo,
                                                        DaAddressSpaceRoot daRoot, ZalveLiaDaAddressSpaceElement theProjectRootBranch, int maxDuplicateInRequestList,
                                                        ArrayList allResourcesInProject, EventDescriptorFile theEventDescriptor)
        {
            // The IProjectDescriptor is cast with 'as', so an implementation other than
            // ProjectDescriptor arrives as null.
            AddResourceAndConfig(theProjectInfo as ProjectDescriptor, theResourceInfo, daRoot, theProjectRootBranch, maxDuplicateInRequestList, allResourcesInProject, theEventDescriptor);
        }
    }
}
