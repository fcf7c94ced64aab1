/*
 * Runs the library's application in a local simulator and then drives its resources over an OPC DA
 * session. Simulate clears any earlier simulator process and finds the simulator executable. It
 * calls GenerateISP to write the per-resource files, starts the simulator and optionally an I/O
 * panel, and waits for IsaVM.exe processes reported by a WMI creation watcher. It then initializes
 * the DA session and marks the manager Connected. The count field is shared: GenerateISP
 * increments it once per prepared resource, watcher_EventArrived decrements it per IsaVM.exe
 * creation, and it sets _isaVmCompleted at zero to release Simulate's wait. LaunchResource,
 * CreateResource and KillResource write to DA items named from the configuration and resource full
 * names.
 */
namespace ZalveLia.ObviFen.DeviceManagement {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.DeviceManagement;
    using static ZalveLia.Acf.AcfOutputUtility;
    using ZalveLia.Acf.Fieldbus.Debug;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.ObviFen.Legacy;
    using log4net;
    using Softing.OPCToolbox;
    using Softing.OPCToolbox.Client;
    /// <summary>
    /// Represents the online session manager of ZalveLia 5 workbench.
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager {
        /// <summary>
        /// Starts an Isa5 application in simulation
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        protected void Simulate(Acf.Control.Iec61131.IAcfConfiguration conf) {
            // Setup process options
            string prjPath = Path.GetDirectoryName(this._library.Moniker);

            // prjPath is the folder holding the library's moniker file; it is both the simulator's
            // -prjpath argument and the folder where GenerateISP writes its files. If this test
            // fails, Simulate returns without starting anything or raising an error.
            if (this._library != null && prjPath != null) {
                // Get configuration name
                string simulatorName = ZalveLia.ObviFen.Isa5Settings.Current.SimulatorName;
                // This is a direct cast, so a service that is not IAcfSolution2 raises
                // InvalidCastException here.
                var solution = (IAcfSolution2)this._library.GetService(typeof(IAcfSolution2));
                IEnumerable<IAcfProject> startupProjects = solution.GetStartupProjects();
                // Matches running processes by the simulator's file name without extension, so a
                // setting of "X.exe" looks for processes named "X".
                Process[] localByName = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(simulatorName));
                // With more than one startup project, simulation is refused only when this
                // library's project file name contains the first startup project's name. In that
                // branch no earlier simulator process is killed.
                if (startupProjects.Count() > 1)
                {
                    if(solution.GetProjectFileName(this._library).Contains(startupProjects.First().Name))
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.MultipleStartupProjectsSimulationError);
                    }
                }
                else if((localByName).Any()) // Kill previous Simulation Process so that a new one could be created
                {
                    // Of the same-named processes, keeps those whose main module path contains
                    // "Simul". Only the first of them is killed, so a second match keeps running.
                    var localFirst = (localByName).Where(x => !(x.MainModule.FileName.IndexOf("Simul") == -1));
                    if(localFirst.Any())
                    {
                        localFirst.First().Kill();
                    }
                }

                // Look for simulator
                string isaVmPath = null;
                // When Home is not valid, isaVmPath stays null and the rest of Simulate is skipped
                // without an error.
                if (ZalveLia.ObviFen.Legacy.Home.IsValid)
                {
                    isaVmPath = ZalveLia.ObviFen.Legacy.Home.InstallPath;
                }

                if (isaVmPath != null) {
                    // count number of isavm to be launched and reset the auto reset event
                    count = 0;
                    // Only the configuration's first resource is consulted to choose the simulator
                    // subfolder.
                    var resource = conf.Resources.FirstOrDefault();
                    string machineName = "Simul";
                    // The pattern match leaves machineName at "Simul" when there is no resource or
                    // its service does not implement the provider interface.
                    if(resource!=null && resource.GetService(typeof(IAcfDeviceInfoCollectionProvider)) is IAcfDeviceInfoCollectionProvider deviceProv)
                    {
                        // Takes the first device info named exactly "SIMULATOR". The as-cast gives
                        // null when that entry is not an Isa5Target, which also keeps the default
                        // folder.
                        var simulTarget = deviceProv.DeviceInfos.Where(x => x.Name == "SIMULATOR").FirstOrDefault() as Isa5Target;
                        if (simulTarget != null && simulTarget.IsFeatureSupported(Isa5TargetFeatureDefinition.SimulByRef))
                        {
                            machineName = "SimulByRef";
                        }
                    }
                    
                    // For example, with machineName "SimulByRef" the executable is
                    // <install>\SimulByRef\<SimulatorName>.
                    string exe = Path.Combine(Path.Combine(isaVmPath, machineName), simulatorName);

                    // The panel executable sits in the install's Bin folder, which is also the
                    // working directory given to both processes.
                    string dip = Path.Combine(Path.Combine(isaVmPath, "Bin"), "dip.exe");

                    // Generate the ISP files
                    string binding = GenerateISP(this._library, prjPath);
                    // The snapshot is taken after GenerateISP has counted the resources and before
                    // the watcher starts decrementing count. For example, 3 resources and a
                    // TimeoutPerIsaVm of 5000 give a 15000 ms wait.
                    var currenttime = count;

                    // binding is the comma-separated list of resource numbers that GenerateISP
                    // prepared. It is empty when no resource had a build file and a launching
                    // online behavior, or when an I/O error was logged first; in that case
                    // simulation fails with an error.
                    if (!string.IsNullOrEmpty(binding)) {
                        if (File.Exists(exe)) {
                            // For example, a binding of "1,2" gives the arguments: -simul
                            // -prjpath="<prjPath>" -s=1,2 followed by SimulationSilentOption.
                            this.simulation = new Process {
                                StartInfo = { FileName = exe, Arguments = "-simul -prjpath=\"" + prjPath + "\" -s=" + binding + SimulationSilentOption, WindowStyle = this.SimulationWindowStyle, WorkingDirectory = Path.Combine(isaVmPath, "Bin") }
                            };

                            // The panel process is only created here and is started later, after
                            // the DA session exists. Setting null otherwise makes the later start
                            // check skip it and drops a panel from an earlier run.
                            if (this.StartIOPanel && File.Exists(dip)) {
                                this.ioPanel = new Process {
                                    StartInfo = { FileName = dip, Arguments = '\"' + prjPath + '\"', WindowStyle = ProcessWindowStyle.Minimized, WorkingDirectory = Path.Combine(isaVmPath, "Bin") }
                                };
                            }
                            else {
                                this.ioPanel = null;
                            }

                            // WMI polls every second ("Within 1") for new Win32_Process instances
                            // named IsaVM.exe. Each creation raises one EventArrived on a WMI
                            // thread.
                            WqlEventQuery q = new WqlEventQuery("Select * From __InstanceCreationEvent Within 1 " +
                                                            "Where (TargetInstance Isa 'Win32_Process' And " +
                                                            "TargetInstance.Name = 'IsaVM.exe')");

                            ManagementEventWatcher w = new ManagementEventWatcher { Query = q };
                            w.EventArrived += new EventArrivedEventHandler(this.watcher_EventArrived);

                            // The event is reset before the watcher and the simulator start, so a
                            // Set left from an earlier run cannot end this wait at once. The
                            // watcher starts before the simulator so that no VM creation falls
                            // before monitoring begins.
                            this._isaVmCompleted.Reset();
                            w.Start();
                            this.simulation.Start();
                            // Affinity mask 1 pins the simulator to the first logical processor.
                            this.simulation.ProcessorAffinity = new IntPtr(1);

                            // Wait for simulator launch
                            int timeout = ZalveLia.ObviFen.Isa5Settings.Current.TimeoutPerIsaVm * currenttime;
                            // On timeout the watcher is stopped and detached here. On success the
                            // handler has already done both when count reached zero. Removing a
                            // new delegate instance works because delegate equality compares
                            // target and method.
                            if (!this._isaVmCompleted.WaitOne(timeout)) {
                                logger.Error("Start Simulation timeout on waiting for ISaVM.exe processes to start. TimeoutPerVm = " + ZalveLia.ObviFen.Isa5Settings.Current.TimeoutPerIsaVm);
                                w.Stop();
                                w.EventArrived -= new EventArrivedEventHandler(this.watcher_EventArrived);
                            }
                            // The watcher is disposed on both the success and the timeout path.
                            w.Dispose();

                            if (this.DaSession == null) {
                                logger.Debug("Start OPC connection for " + conf.Resources.FirstOrDefault().Name + " Simulate");
                            }

                            // The DA session is initialized for the first resource even after a
                            // wait timeout. The log line above only notes the case where no
                            // session existed yet.
                            this.InitDaSession(conf.Resources.FirstOrDefault(), false);

                            if (this.ioPanel != null) {
                                // The panel starts only after the DA session is set up, and is
                                // pinned to the same single processor as the simulator.
                                this.ioPanel.Start();
                                this.ioPanel.ProcessorAffinity = (IntPtr)1;
                            }

                            // A failed liveness check is only logged; the status below is still
                            // set to Connected.
                            if (!this.IsTargetAlive(conf, false)) {
                                logger.Error("Start Simulation IsTargetAlive return false for Device " + conf.FullName);
                            }

                            // Direct cast to Isa5Configuration, so any other configuration type
                            // raises InvalidCastException here.
                            this.IsCapabilitiesSync(((ObviFen.Control.Iec61131.Isa5Configuration)conf).Resources.FirstOrDefault());

                            this.Status = AcfOnlineStatus.Connected;
                        }
                        else {
                            // The message ends with the executable path that was not found.
                            throw new InvalidOperationException(Globalization.DeviceManagement.SimulPathError + exe);
                        }
                    }
                    else {
                        throw new InvalidOperationException(Globalization.DeviceManagement.MissingXWSError);
                    }
                }
            }
        }

        /// <summary>
        /// Notify changed IsaVm process.
        /// </summary>
        private void watcher_EventArrived(object sender, EventArrivedEventArgs e) {
            // A new vm process has been started, decrease count
            this.count--;

            // Stop monitoring if everything has been launched
            if (this.count == 0) {
                // sender is the watcher that raised the event, so it stops and detaches itself
                // from inside its own callback. The signal that follows releases Simulate's
                // WaitOne.
                ManagementEventWatcher watcher = (ManagementEventWatcher)sender;
                watcher.Stop();
                watcher.EventArrived -= new EventArrivedEventHandler(this.watcher_EventArrived);

                // Notify
                this._isaVmCompleted.Set();
            }
        }

        /// <summary>
        /// Generates the ISP files for the dictionary files located in the configuration resources.
        /// </summary>
        private string GenerateISP(ObviFen.Control.Iec61131.Isa5Library library, string simulPath) {
            // The result stays empty when no resource qualifies.
            string binding = string.Empty;

                // One try wraps all the loops. A logged exception ends the walk early, so binding
                // and count keep only the resources handled before the failure.
                try
                {
                    bool first = true;
                    // Walks every configuration of the library, not only the one passed to
                    // Simulate.
                    for (int i = 0; i < library.Configurations.Count; i++)
                    {
                        // This cast is not covered by the catch list below, so an
                        // InvalidCastException reaches the caller.
                        ObviFen.Control.Iec61131.Isa5Configuration conf = (ObviFen.Control.Iec61131.Isa5Configuration)library.Configurations[i];

                        if (conf != null)
                        {
                            for (int j = 0; j < conf.Resources.Count; j++)
                            {
                                ObviFen.Control.Iec61131.Isa5Resource resource = (ObviFen.Control.Iec61131.Isa5Resource)conf.Resources[j];
                                if (resource != null)
                                {
                                    // resPath is the resource's build output folder; the
                                    // resource's main file there is "<Name>_Conf.xws".
                                    string resPath = resource.GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName;
                                    string pouPath = Path.Combine(resPath, resource.Name + "_Conf.xws");

                                    // Resources without that file are skipped entirely, including
                                    // the deletion of their old files below.
                                    if (File.Exists(pouPath))
                                    {

                                        IAcfOnlineInfo resourceOnlineInfo = resource as IAcfOnlineInfo;

                                        // The number must be set as 'FFF' instead of 'F' for creation of isp
                                        string zeroPadding = string.Empty;
                                        // Pads the hex number to three digits: 15 gives "F" and
                                        // then "00F", while 300 gives "12C" with no padding.
                                        // Numbers of four or more hex digits get no padding and
                                        // produce longer names.
                                        for (int k = 3 - resource.Number.ToString("X").Length; k > 0; k--)
                                        {
                                            zeroPadding += "0";
                                        }

                                        // Check and Delete isp, if it exists
                                        string isp01 = Path.Combine(simulPath, "ISP" + zeroPadding + resource.Number.ToString("X") + "01");
                                        // For example, resource number 10 gives ISP00A01 and
                                        // ISP00A03 in simulPath.
                                        string isp03 = Path.Combine(simulPath, "ISP" + zeroPadding + resource.Number.ToString("X") + "03");

                                        // Old files are removed for every resource that has a
                                        // build file, including resources not launched below.
                                        if (File.Exists(isp01))
                                        {
                                            File.Delete(isp01);
                                        }

                                        if (File.Exists(isp03))
                                        {
                                            File.Delete(isp03);
                                        }

                                        // Only resources whose online behavior is
                                        // LaunchOnConfigurationStart or LaunchOnRequest are
                                        // prepared. The as-cast gives null for resources without
                                        // IAcfOnlineInfo, which excludes them.
                                        if (resourceOnlineInfo != null && (resourceOnlineInfo.OnlineBehavior == ZalveLia.Acf.DeviceManagement.AcfOnlineBehavior.LaunchOnConfigurationStart || resourceOnlineInfo.OnlineBehavior == ZalveLia.Acf.DeviceManagement.AcfOnlineBehavior.LaunchOnRequest))
                                        {
                                            // Generate ISP_dat
                                            if (first)
                                            {
                                                // binding uses decimal numbers while the file names
                                                // use hex: resource 10 adds "10" here but its file
                                                // is ISP00A03.
                                                binding += resource.Number;
                                                first = false;
                                            }
                                            else
                                            {
                                                binding += "," + resource.Number;
                                            }

                                            // One increment per resource added to binding, which
                                            // matches one IsaVM.exe process expected by Simulate.
                                            count++;

                                            // Copies the _Conf.xws file to the ...03 name,
                                            // overwriting any existing file.
                                            File.Copy(pouPath, Path.Combine(simulPath, "ISP" + zeroPadding + resource.Number.ToString("X") + "03"), true);

                                            // Generate ISP01_BND
                                            string resName = Path.GetFileNameWithoutExtension(resPath);
                                            // The name comes from the last folder of resPath. For
                                            // example, a build folder ending in "Res1" gives
                                            // "RES1", so the file read is "RES1_DwlOrder.xws". An
                                            // empty name gives just "_DwlOrder.xws".
                                            if (string.IsNullOrEmpty(resName))
                                            {
                                                resName = string.Empty;
                                                logger.Debug("Cannot find DwlOrder.xws in Resource path: " + resPath);
                                            }
                                            else
                                            {
                                                resName = resName.ToUpper();
                                            }
                                            resPath = Path.Combine(resPath, resName + "_DwlOrder.xws");
                                            // Fills the ...01 file with the POU binaries listed in
                                            // the download-order file, in listed order.
                                            Isa5OnlineSessionManager.GenerateISP01(isp01, resPath, true);
                                        }
                                    }
                                }
                            }
                        }
                   }
                }
                catch (DirectoryNotFoundException directoryNotFoundException) {
                    // Derived exception types are caught before their bases (for example
                    // FileNotFoundException before IOException). C# rejects a catch clause that an
                    // earlier clause already covers.
                    Isa5OnlineSessionManager.Log(directoryNotFoundException);
                }
                catch (FileNotFoundException fileNotFoundException) {
                    Isa5OnlineSessionManager.Log(fileNotFoundException);
                }
                catch (PathTooLongException pathTooLongException) {
                    Isa5OnlineSessionManager.Log(pathTooLongException);
                }
                catch (IOException iOException) {
                    Isa5OnlineSessionManager.Log(iOException);
                }
                catch (UnauthorizedAccessException unauthorizedAccessException) {
                    Isa5OnlineSessionManager.Log(unauthorizedAccessException);
                }
                catch (ArgumentNullException argumentNullException) {
                    Isa5OnlineSessionManager.Log(argumentNullException);
                }
                catch (ArgumentException argumentException) {
                    Isa5OnlineSessionManager.Log(argumentException);
                }
                catch (NotSupportedException notSupportedException) {
                    Isa5OnlineSessionManager.Log(notSupportedException);
                }
                catch (FormatException formatException) {
                    Isa5OnlineSessionManager.Log(formatException);
                }
            // Returns the numbers in walk order, for example "1,2".
            return binding;
        }

        /// <summary>
        /// Combines the binaries (.xws file paths only) from the resource dictionary into a single file.
        /// </summary>
        private static void GenerateISP01(string outputFile, string resPath, bool simulator) {
            try {
                // With isFullPath true, the entries are full POU file paths; with simulator true,
                // they end in .xws.
                ArrayList binaries = Isa5OnlineSessionManager.GetPouPathsFromBinaries(resPath, true, simulator);

                // Use a 64K buffer to speed up download
                const int bufLen = 65536;
                byte[] bufBinary = new byte[bufLen];
                // FileMode.Create truncates an existing output file. FileShare.None keeps other
                // openers out while it is written.
                using (FileStream fs = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.None, bufLen)) {
                    // Files are appended back to back, in list order, with no separators.
                    foreach (string file in binaries) {

                        using (FileStream fileBinary = new FileStream( file, FileMode.Open, FileAccess.Read,FileShare.Read,bufLen)) {

                            int curReadLen = 0;
                            // Read returns 0 only at end of file. Writing curReadLen bytes keeps
                            // the last partial chunk from carrying stale buffer bytes.
                            while((curReadLen=fileBinary.Read(bufBinary, 0, bufBinary.Length))!=0)
                            {
                                fs.Write(bufBinary, 0, curReadLen);
                            }
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException directoryNotFoundException) {
                // Every listed exception is logged and swallowed, so the output can be partial or
                // missing and the caller is not told.
                Isa5OnlineSessionManager.Log(directoryNotFoundException);
            }
            catch (FileNotFoundException fileNotFoundException) {
                Isa5OnlineSessionManager.Log(fileNotFoundException);
            }
            catch (PathTooLongException pathTooLongException) {
                Isa5OnlineSessionManager.Log(pathTooLongException);
            }
            catch (IOException iOException) {
                Isa5OnlineSessionManager.Log(iOException);
            }
            catch (UnauthorizedAccessException unauthorizedAccessException) {
                Isa5OnlineSessionManager.Log(unauthorizedAccessException);
            }
            catch (ArgumentNullException argumentNullException) {
                Isa5OnlineSessionManager.Log(argumentNullException);
            }
            catch (ArgumentOutOfRangeException argumentOutOfRangeException) {
                Isa5OnlineSessionManager.Log(argumentOutOfRangeException);
            }
            catch (ArgumentException argumentException) {
                Isa5OnlineSessionManager.Log(argumentException);
            }
            catch (NotSupportedException notSupportedException) {
                Isa5OnlineSessionManager.Log(notSupportedException);
            }
            catch (System.Security.SecurityException securityException) {
                Isa5OnlineSessionManager.Log(securityException);
            }
            catch (OutOfMemoryException outOfMemoryException) {
                Isa5OnlineSessionManager.Log(outOfMemoryException);
            }
            catch (ObjectDisposedException objectDisposedException) {
                Isa5OnlineSessionManager.Log(objectDisposedException);
            }
        }

        /// <summary>
        /// Returns a list of pou paths from the binaries.
        /// XWS files are used for simulation and for target devices supporting native binary;
        /// other targets use machine code files (.xtc).
        /// </summary>
        /// <param name="resPath">Path to the .xws resource file.</param>
        /// <param name="isFullPath">Specifies whether the paths are full or simple, including only the pou name (e.g. MASTER).</param>
        /// <param name="simulator">True for simulation (.xws files), false otherwise (.xtc files).</param>
        private static ArrayList GetPouPathsFromBinaries(string resPath, bool isFullPath, bool simulator) {
            // Collects one string per entry of the file's correspondence table.
            ArrayList files = new ArrayList();
            // The BinaryReader below owns this stream; disposing the reader closes it too.
            FileStream fs = new FileStream(resPath, FileMode.Open, FileAccess.Read);

            using (BinaryReader br = new BinaryReader(fs)) {
                StrRdccModulId headerStruct = new StrRdccModulId();
                br.BaseStream.Position = 0;
                // Reads as many bytes as the marshalled size of StrRdccModulId. They are copied to
                // unmanaged memory and read back as that struct, and the memory is freed in the
                // finally block.
                byte[] tmpBuffer = br.ReadBytes(Marshal.SizeOf(headerStruct));
                IntPtr ptr = Marshal.AllocHGlobal(tmpBuffer.Length);
                try {
                    Marshal.Copy(tmpBuffer, 0, ptr, tmpBuffer.Length);
                    headerStruct = (StrRdccModulId)Marshal.PtrToStructure(ptr, typeof(StrRdccModulId));
                } finally {
                    Marshal.FreeHGlobal(ptr);
                }

                // luDataOfs is where the data section starts. When it is 0, the reader stays right
                // after the header.
                if (headerStruct.luDataOfs != 0) {
                    br.BaseStream.Position = headerStruct.luDataOfs;
                }

                StrMainEntry mainEntry = new StrMainEntry();
                StrCorrEntry correspondingEntry = new StrCorrEntry();

                // The data section opens with two UInt16 values: the file count, then the table
                // offset.
                mainEntry.HuNbFiles = br.ReadUInt16();
                mainEntry.HuOffsToCorrTable = br.ReadUInt16();

                // Each table entry has two UInt16 values: a name offset relative to the data
                // section, and a POU order.
                for (int i = 0; i < mainEntry.HuNbFiles; ++i) {
                    correspondingEntry.HuFileNameOfs = br.ReadUInt16();
                    correspondingEntry.HuPouOrder = br.ReadUInt16();

                    // Store new position
                    br.BaseStream.Position = headerStruct.luDataOfs + correspondingEntry.HuFileNameOfs;

                    // Read POU name
                    StringBuilder sb = new StringBuilder(1000);
                    char read;
                    do {
                        // Reads one character at a time with the reader's default UTF-8 decoding
                        // until a NUL ends the name.
                        read = br.ReadChar();
                        if (read != 0) {
                            sb.Append(read);
                        }
                        else {
                            // For example, resPath ".../Res1/RES1_DwlOrder.xws" and the name MAIN
                            // give resDir ".../Res1", resName "RES1" and the path
                            // ".../Res1/RES1_POU_MAIN.xws".
                            if (isFullPath) {
                                string resDir = Path.GetDirectoryName(resPath);
                                if(string.IsNullOrEmpty(resDir)) {
                                    resDir = string.Empty;
                                    logger.Debug("Cannot find Resource Directory: " + resPath);
                                }
                                string resName = Path.GetFileNameWithoutExtension(resDir);
                                if(string.IsNullOrEmpty(resName)) {
                                    resName = string.Empty;
                                    logger.Debug("Cannot find filename in path: " + resDir);
                                }
                                else {
                                   resName = resName.ToUpper();
                                }
                                if (simulator) {
                                    files.Add(Path.Combine(resDir, resName + "_POU_" + sb + ".xws"));
                                }
                                else {
                                    files.Add(Path.Combine(resDir, resName + "_POU_" + sb + ".xtc"));
                                }
                            }
                            else {
                                files.Add(sb.ToString());
                            }

                            // break leaves the loop as soon as the NUL has been handled, so the
                            // while condition never ends it on its own.
                            break;
                        }
                    } while (read != 0);

                    // Restore Position
                    br.BaseStream.Position = (long)headerStruct.luDataOfs + System.Runtime.InteropServices.Marshal.SizeOf(mainEntry) + ((i + 1) * System.Runtime.InteropServices.Marshal.SizeOf(correspondingEntry));
                }
            }

            // Closing here repeats the close done when the reader is disposed.
            fs.Close();
            return files;
        }

        /// <summary>
        /// Creates the networks for the ZalveLia device collection.
        /// </summary>
        protected override IAcfCollection<IAcfNetwork> CreateNetworksCore() {
            // Returning null means this manager supplies no network collection.
            return null;
        }


        /// <summary>
        /// Starts resource execution
        /// </summary>
        /// <param name="resource">Resource to be started</param>
        public void LaunchResource(ObviFen.Control.Iec61131.Isa5Resource resource) {
            try
            {

                // Build paths
                string resPath;
                string confPath;
                // In multiple-project mode the full names are lowercased as they are. Otherwise
                // the text up to and including the first '.' is dropped: "Proj.Conf1" becomes
                // "conf1". A name with no '.' gives IndexOf -1, so Substring(0) keeps it whole.
                if (multipleProjectMode)
                {
                    confPath = ((ObviFen.Control.Iec61131.Isa5Configuration)resource.Parent).FullName.ToLower();
                    resPath = resource.FullName.ToLower();
                }
                else
                {
                    confPath = ((ObviFen.Control.Iec61131.Isa5Configuration)resource.Parent).FullName.Substring(((ObviFen.Control.Iec61131.Isa5Configuration)resource.Parent).FullName.IndexOf(".") + 1).ToLower();
                    resPath = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                }

                // The create item is the configuration path plus the lowercased Createresource
                // suffix; the value written is the resource number.
                string[] itemIds = new string[] { confPath + Isa5OnlineSessionManager.Createresource.ToLower() };
                int[] errors;
                ValueQT[] values = new ValueQT[] { new ValueQT(resource.Number, EnumQuality.QUALITY_NOT_SET, new DateTime()) };

                errors = null;
                // Only the overall result code is checked; the per-item errors are ignored.
                if (ResultCode.SUCCEEDED(this.DaSession.Write(itemIds, new string[] { null }, values, out errors, null))) {
                    // Blocks the calling thread for 3 seconds after the create write, before the
                    // restore and start writes.
                    Thread.Sleep(3000);

                    // Create succeed, so we do "RESTORE" and "run" next
                    values = new ValueQT[] { new ValueQT(1, EnumQuality.QUALITY_NOT_SET, new DateTime()) };
                    // Writes 1 to the resource's restore item. A failure is only printed, and the
                    // start write is still tried.
                    if (ResultCode.FAILED(this.DaSession.Write(new string[] { resPath + Isa5OnlineSessionManager.Restore.ToLower() }, new string[] { null }, values, out errors, null))) {
                        OutputService.PrintToOutputWindow(Globalization.DeviceManagement.RestoreError);
                    }

                    // Asks the resource to start through its running-status item.
                    values = new ValueQT[] { new ValueQT(EnumRunningActions.START, EnumQuality.QUALITY_NOT_SET, new DateTime()) };
                    errors = null;
                    if (ResultCode.FAILED(this.DaSession.Write(new string[] { resPath + Isa5OnlineSessionManager.Runningstatus.ToLower() }, new string[] { null }, values, out errors, null))) {
                        OutputService.PrintToOutputWindow(Globalization.DeviceManagement.RunningStatusError);
                    }
                }
                else {
                    // When the create write fails, restore and start are skipped, but breakpoints
                    // are still restored below.
                    OutputService.PrintToOutputWindow(Globalization.DeviceManagement.CreateResourceError);
                }

                // Restore breakpoint
                ObviFen.Control.Iec61131.Isa5Library root = (ObviFen.Control.Iec61131.Isa5Library)resource.Root;
                // Scans every breakpoint in the library and re-adds only those that belong to this
                // resource, recording the result of AddBreakpoint through SetRunning.
                foreach (Isa5Breakpoint bp in root.BreakpointManager) {
                    if (bp.Parent == resource) {
                        bp.SetRunning(AddBreakpoint(bp));
                    }
                }
            }
            catch (ArgumentNullException argumentNullException) {
                // Listed exceptions are logged and swallowed. A Parent that is not an
                // Isa5Configuration, for example, ends here as InvalidCastException.
                Isa5OnlineSessionManager.Log(argumentNullException);
            }
            catch (ArgumentOutOfRangeException argumentOutOfRangeException) {
                Isa5OnlineSessionManager.Log(argumentOutOfRangeException);
            }
            catch (ArgumentException argumentException) {
                Isa5OnlineSessionManager.Log(argumentException);
            }
            catch (InvalidCastException invalidCastException) {
                Isa5OnlineSessionManager.Log(invalidCastException);
            }
            catch (InvalidOperationException invalidOperationException) {
                Isa5OnlineSessionManager.Log(invalidOperationException);
            }
            catch (NotSupportedException notSupportedException) {
                Isa5OnlineSessionManager.Log(notSupportedException);
            }
        }

        /// <summary>
        /// Creates ressource
        /// </summary>
        /// <param name="res">Resource to be created</param>
        public void CreateResource(ObviFen.Control.Iec61131.Isa5Resource res) {
            // Unlike LaunchResource and KillResource, failures here are thrown rather than logged.
            if (res == null) {
                throw new ArgumentNullException("res");
            }

            // Finds the configuration through a service lookup on the resource, not by casting
            // Parent.
            ObviFen.Control.Iec61131.Isa5Configuration service = res.GetService(typeof(ObviFen.Control.Iec61131.Isa5Configuration)) as ObviFen.Control.Iec61131.Isa5Configuration;
            if (service == null) {
                throw new InvalidOperationException();
            }

            // This array of one null is passed as the write's second argument, the same slot where
            // the other writes pass { null }.
            string[] itemIds = new string[] { null };
            ValueQT[] values = new ValueQT[] { new ValueQT(res.Number, EnumQuality.QUALITY_NOT_SET, new DateTime()) };
            // Same path rule as in LaunchResource: the text up to the first '.' is dropped unless
            // multiple-project mode is on.
            string confPath = multipleProjectMode ? service.FullName.ToLower() : service.FullName.Substring(service.FullName.IndexOf(".") + 1).ToLower();
            int[] errors;
            // Only creates the resource; no wait, restore or start follows.
            if (ResultCode.FAILED(this.DaSession.Write(new string[] { confPath + Isa5OnlineSessionManager.Createresource.ToLower() }, itemIds, values, out errors, null))) {
                throw new InvalidOperationException(Globalization.DeviceManagement.CreateResourceError);
            }
        }

        /// <summary>
        /// Kills ressource
        /// </summary>
        /// <param name="resource">Resource to be killed</param>
        public void KillResource(ObviFen.Control.Iec61131.Isa5Resource resource) {
            try {
                // This single-null array is passed as the second argument of both writes below.
                string[] itemIds = new string[] { null };
                int[] errors;
                ValueQT[] values = new ValueQT[] { new ValueQT(resource.Number, EnumQuality.QUALITY_NOT_SET, new DateTime()) };

                // Build paths
                string confPath;
                string resPath;
                // Paths are built as in LaunchResource.
                if (multipleProjectMode)
                {
                    confPath = ((ObviFen.Control.Iec61131.Isa5Configuration)resource.Parent).FullName.ToLower();
                    resPath = resource.FullName.ToLower();
                }
                else
                {
                    confPath = ((ObviFen.Control.Iec61131.Isa5Configuration)resource.Parent).FullName.Substring(((ObviFen.Control.Iec61131.Isa5Configuration)resource.Parent).FullName.IndexOf(".") + 1).ToLower();
                    resPath = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                }

                // Stop execution
                if (ResultCode.FAILED(this.DaSession.Write(new string[] { resPath + Isa5OnlineSessionManager.Runningstatus.ToLower() }, itemIds, new ValueQT[] { new ValueQT(EnumRunningActions.STOP, EnumQuality.QUALITY_NOT_SET, new DateTime()) }, out errors, null))) {
                    // When the stop write fails, the failure is reported and the status is left as
                    // it was; the kill write below is tried either way.
                    OutputService.PrintToOutputWindow(Globalization.DeviceManagement.KillResourceFailed);
                }
                else if (resource.DebugSession != null) {
                    // After a successful stop, the chained assignment sets both the debug session
                    // and the resource to Disconnected.
                    resource.Status = resource.DebugSession.Status = Acf.Fieldbus.Monitor.AcfOnlineStatus.Disconnected;
                }
                else {
                    resource.Status = Acf.Fieldbus.Monitor.AcfOnlineStatus.Disconnected;
                }

                // Kill resource
                if (ResultCode.FAILED(this.DaSession.Write(new string[] { confPath + Isa5OnlineSessionManager.Killresource.ToLower() }, itemIds, values, out errors, null))) {
                    // The kill write sends the resource number to the configuration's kill item.
                    // Its failure prints the same message as a failed stop.
                    OutputService.PrintToOutputWindow(Globalization.DeviceManagement.KillResourceFailed);
                }

                // Update Breakpoints
                if (resource.DebugSession != null) {
                    // Walks backwards by index through ElementAt rather than with foreach, because
                    // removing from the table during a foreach would end the loop with an
                    // exception. Only breakpoints whose Parent is this resource are removed.
                    for (int i = resource.DebugSession.BreakpointHashtable.Count - 1; i >= 0; i--) {
                        var keyValue = resource.DebugSession.BreakpointHashtable.ElementAt(i);
                        if (keyValue.Value.Parent == resource) {
                            resource.DebugSession.BreakpointHashtable.Remove(keyValue.Key);
                        }
                    }
                }
            }
            catch (ArgumentNullException argumentNullException) {
                // Listed exceptions are logged and swallowed, as in LaunchResource.
                Isa5OnlineSessionManager.Log(argumentNullException);
            }
            catch (ArgumentOutOfRangeException argumentOutOfRangeException) {
                Isa5OnlineSessionManager.Log(argumentOutOfRangeException);
            }
            catch (ArgumentException argumentException) {
                Isa5OnlineSessionManager.Log(argumentException);
            }
            catch (InvalidCastException invalidCastException) {
                Isa5OnlineSessionManager.Log(invalidCastException);
            }
            catch (InvalidOperationException invalidOperationException) {
                Isa5OnlineSessionManager.Log(invalidOperationException);
            }
            catch (NotSupportedException notSupportedException) {
                Isa5OnlineSessionManager.Log(notSupportedException);
            }
        }
    }
}
