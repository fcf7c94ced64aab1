/*
 * Adds three kinds of work to the online session manager: restricted-access commands sent to the
 * device's OPC DA server, generation of download files for each resource, and lock-list
 * monitoring. Restricted-access calls build an item id from the lowercased full name of the
 * resource or of its configuration, append a command suffix, and run a DaSession Read or Write on
 * a background task that is waited on for at most _readTimeout. File generation copies .xtc files
 * from a resource's or configuration's storage folder into outputFolder, under names built from
 * the resource number in hex. StartMonitoring sets up a DaSubscription and registers it in
 * LockMonitoringHashtable, and StopMonitoring detaches its handlers and removes it by the same
 * key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using log4net;
using Softing.OPCToolbox.Client;
using Softing.OPCToolbox;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Utilities;


namespace ZalveLia.ObviFen.DeviceManagement
{
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager,
                                            IIsa5OnlineSessionManager
    {
        /// <summary>
        /// Sends three writes of true in a fixed order: release on the resource item, then the cmg
        /// and ixd release items on the enclosing configuration. It returns an
        /// InvalidOperationException at the first failing or timed-out write and skips the rest. It
        /// returns null when all three succeed, or returns one of the caught exception types
        /// instead of throwing it.
        /// </summary>
        public Exception ReleaseRestrictedAccess(IAcfResource resource)
        {
            string projectName;
            GetRestrictedAccessUser();
            if (multipleProjectMode)
            {
                projectName = resource.FullName.ToLower();
            }
            else
            {
                // Unless multipleProjectMode is set, the first dotted segment is dropped, so
                // "Proj.Config.Res" becomes "config.res". With no dot, IndexOf gives -1 and
                // Substring(0) keeps the whole lowercased name.
                projectName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
            }
            Exception exception = null;
            try
            {
                string[] arrItemPaths = new string[1];
                // Starts empty and is replaced through the out parameter when Write returns.
                // Because || short-circuits, arrResults[0] is read only when the call finished in
                // time and did not report failure.
                int[] arrResults = new int[0];
                // A single value of true with quality not set and a default timestamp, reused for
                // all three release writes.
                ValueQT[] arrValues = new ValueQT[] { new ValueQT(true, EnumQuality.QUALITY_NOT_SET, new DateTime()) };
                bool resultValue = false;
                // The server call runs on a task so the caller can give up after _readTimeout. A
                // timed-out task is not cancelled and keeps running, and only the wait is
                // abandoned.
                Task<bool> commThread = Task.Factory.StartNew(() =>
                {
                    resultValue = ResultCode.FAILED(DaSession.Write(new string[] { projectName + Releaseresourcerestrictedaccess.ToLower() }, arrItemPaths, arrValues, out arrResults, null));
                    return resultValue;
                });

                // A timeout counts as failure. Dispose is called only after completion, because
                // disposing a Task that has not completed throws InvalidOperationException.
                if (!commThread.Wait(_readTimeout))
                    resultValue = true; // timeout
                else
                    commThread.Dispose();
                if (resultValue || arrResults[0] != 0)
                {
                    exception = new InvalidOperationException(
                        ZalveLia.ObviFen.Globalization.DeviceManagement.ReleaseRestrictedAccessFailed);
                    return exception;
                }
                ILog log = LogManager.GetLogger(typeof(Isa5OnlineSessionManager));
                log.Info("RELEASERESTRICTEDACCESS succeeded for resource : " + ((Isa5Resource)resource).Number);
                // The cmg and ixd release items are addressed by the configuration's name, not the
                // resource's. If no Isa5Configuration parent is found, the FullName access throws
                // NullReferenceException, which is caught below and returned.
                var isaConfiguration = resource.SearchInParent<Isa5Configuration>();
                string configFullName;
                if (multipleProjectMode)
                {
                    configFullName = isaConfiguration.FullName.ToLower();
                }
                else
                {
                    // Same name rule as for the resource: the first dotted segment is dropped
                    // unless multipleProjectMode is set.
                    configFullName = isaConfiguration.FullName.Substring(isaConfiguration.FullName.IndexOf(".") + 1).ToLower();
                }

                commThread = Task.Factory.StartNew(() =>
                {
                    resultValue = ResultCode.FAILED(DaSession.Write(new string[] { configFullName + Releasecmgrestrictedaccess.ToLower() }, arrItemPaths, arrValues, out arrResults, null));
                    return resultValue;
                });

                if (!commThread.Wait(_readTimeout))
                    resultValue = true; // timeout
                else
                    commThread.Dispose();
                if (resultValue || arrResults[0] != 0)
                {
                    exception = new InvalidOperationException(
                        ZalveLia.ObviFen.Globalization.DeviceManagement.ReleaseRestrictedAccessFailed);
                    return exception;
                }

                commThread = Task.Factory.StartNew(() =>
                {
                    resultValue = ResultCode.FAILED(DaSession.Write(new string[] { configFullName + Releaseixdrestrictedaccess.ToLower() }, arrItemPaths, arrValues, out arrResults, null));
                    return resultValue;
                });

                if (!commThread.Wait(_readTimeout))
                    resultValue = true; // timeout
                else
                    commThread.Dispose();
                if (resultValue || arrResults[0] != 0)
                {
                    exception = new InvalidOperationException(
                        ZalveLia.ObviFen.Globalization.DeviceManagement.ReleaseRestrictedAccessFailed);
                    return exception;
                }
            }
            catch (NullReferenceException e)
            {
                // Only the listed exception types are logged and returned. Any other exception
                // propagates to the caller.
                Log(e);
                exception = e;
            }
            catch (ArgumentNullException e)
            {
                Log(e);
                exception = e;
            }
            catch (ArgumentOutOfRangeException e)
            {
                // ArgumentNullException and ArgumentOutOfRangeException derive from
                // ArgumentException, so they must be caught before it. The compiler rejects the
                // reverse order.
                Log(e);
                exception = e;
            }
            catch (ArgumentException e)
            {
                Log(e);
                exception = e;
            }
            catch (PathTooLongException e)
            {
                Log(e);
                exception = e;
            }
            // Still null here when every write succeeded.
            return exception;
        }

        /// <summary>
        /// Reads one item holding a comma-separated string and returns its fields in
        /// restrictedAccessInfoList. The list is created first, so callers get an empty list rather
        /// than null when the read fails or times out. It returns null on success.
        /// </summary>
        public Exception GetRestrictedAccessInfo(IAcfResource resource, out List<string> restrictedAccessInfoList)
        {
            string projectName;
            restrictedAccessInfoList = new List<string>();
            GetRestrictedAccessUser();
            if (multipleProjectMode)
            {
                projectName = resource.FullName.ToLower();
            }
            else
            {
                projectName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
            }
            var itemPaths = new string[1];
            ValueQT[] values = new ValueQT[] { };
            ILog log;

            log = LogManager.GetLogger(typeof(Isa5OnlineSessionManager));
            bool resultValue = false;
            int[] results = new int[0];
            Task<bool> commThread = Task.Factory.StartNew(() =>
            {
                resultValue = ResultCode.FAILED(DaSession.Read(0, new string[] { projectName + Getresourcerestrictedaccessinfo.ToLower() }, itemPaths, out values, out results, null));
                return resultValue;
            });

            // A timeout is treated as failure. Unlike the writes above, the task is not disposed
            // here.
            if (!commThread.Wait(_readTimeout))
                resultValue = true; // timeout

            if (resultValue || results[0] != 0)
                return new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.GetRestrictedAccessInfoFailed);
            log.Info("GETRESTRICTEDACCESSINFO succeeded for resource : " + ((Isa5Resource)resource).Number);
            // The read value is expected to be a string. For example, "1,a,bob" splits into ["1",
            // "a", "bob"], and empty fields are kept.
            string restrictedAccessInfo = (string)((ValueData)values[0]).Data;
            restrictedAccessInfoList.AddRange(restrictedAccessInfo.Split(new char[] { ',' }).ToList<string>());
            return null;
        }

        /// <summary>
        /// Returns true only when the info read succeeds, its first field is "1", and its third
        /// field equals the current user from GetRestrictedAccessUser. For example, "1,a,bob" with
        /// active user "bob" gives true, and "0,a,bob" gives false.
        /// </summary>
        public bool RestrictedAccessIsLockedByMe(IAcfResource resource)
        {
            List<string> restrictedAccessInfo;
            if (GetRestrictedAccessInfo(resource, out restrictedAccessInfo) == null)
            {
                if (restrictedAccessInfo != null && (restrictedAccessInfo.Count > 0) && restrictedAccessInfo[0] == "1")
                {
                    var activeUser = GetRestrictedAccessUser();
                    var lockedUser = restrictedAccessInfo[2];
                    if (lockedUser == activeUser)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing in this class. Because it is virtual, a derived manager can supply the
        /// behavior.
        /// </summary>
        protected virtual void ReleaseRestrictedAccessOnDisconnection(IAcfResource resource)
        {
        }

        /// <summary>
        /// Builds the ISP…01 code file for one resource, but only when &lt;Name&gt;_Conf.xtc exists
        /// in the resource's storage folder. An existing output file is deleted whenever that
        /// source exists. GenerateISP01 runs only when the online behavior is Standby or
        /// ColdRestart, so for any other behavior the old file is removed and no new one is
        /// written.
        /// </summary>
        public void GenerateResourceCodeFile(IAcfResource resource, string outputFolder, bool simulator)
        {
            var fileSystemElement = resource as IAcfFileSystemBound;
            var isaResource = resource as IIsa5Resource;
            if (fileSystemElement != null && isaResource != null)
            {
                // Non-file-bound or non-Isa5 resources, and resources without a storage path,
                // produce nothing.
                var parentFolder = fileSystemElement.GetFileSystemPath(AcfFileSystemBindingKind.Storage);
                if (parentFolder != null)
                {
                    var resourceFolder = parentFolder.FullName;
                    var sourceFile = Path.Combine(resourceFolder, isaResource.Name + "_Conf.xtc");

                    if (File.Exists(sourceFile))
                    {
                        IAcfOnlineInfo dm = (IAcfOnlineInfo)isaResource;
                        var prefix = string.Empty;
                        // Left-pads the hex number to 3 digits. Example: Number 26 gives "1A",
                        // then "01A", so the file is "ISP01A01". With 4 or more hex digits, idx
                        // starts at 0 or below and no padding is added.
                        for (int idx = (3 - isaResource.Number.ToString("X").Length); idx > 0; idx--)
                        {
                            prefix += "0";
                        }
                        var outputPath = Path.Combine(outputFolder, "ISP" + prefix + isaResource.Number.ToString("X") + "01");
                        if (File.Exists(outputPath))
                            File.Delete(outputPath);
                        if (dm != null)
                        {
                            if (dm.OnlineBehavior == AcfOnlineBehavior.Standby || dm.OnlineBehavior == AcfOnlineBehavior.ColdRestart)
                            {
                                // Takes the last segment of the folder path. For example, "…\Res1"
                                // gives "RES1" and the file "RES1_DwlOrder.xtc". A path ending in
                                // a separator gives an empty name, which is logged, and the file
                                // becomes "_DwlOrder.xtc".
                                var resourceName = Path.GetFileNameWithoutExtension(resourceFolder);
                                if (String.IsNullOrEmpty(resourceName))
                                {
                                    resourceName = String.Empty;
                                    logger.Debug("Cannot find _DwlOrder.xtc with Resource path: " + resourceFolder);
                                }
                                else
                                    resourceName = resourceName.ToUpper();
                                // resourceFolder now holds the download-order file path, not a
                                // folder.
                                resourceFolder = Path.Combine(resourceFolder, resourceName + "_DwlOrder.xtc");
                                GenerateISP01(outputPath, resourceFolder, simulator);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies &lt;Name&gt;_Conf.xtc to outputFolder as ISP…03, replacing any existing file. If
        /// resource is not an IIsa5Resource, GetResourceFullPath returns an empty string, so
        /// isaResource is never dereferenced as null.
        /// </summary>
        public void GenerateResrouceConfigurationFile(IAcfResource resource, string outputFolder)
        {
            var isaResource = resource as IIsa5Resource;
            var resourcePath = GetResourceFullPath(resource);

            if (resourcePath != string.Empty)
            {
                var resConf = Path.Combine(resourcePath, isaResource.Name + "_Conf.xtc");
                if (File.Exists(resConf))
                {
                    var prefix = string.Empty;
                    // Uses the same three-digit hex padding as the code file. For example, Number
                    // 5 gives "5", idx starts at 2, and the file is "ISP00503".
                    for (int idx = (3 - isaResource.Number.ToString("X").Length); idx > 0; idx--)
                    {
                        prefix += "0";
                    }
                    var outputPath = Path.Combine(outputFolder, "ISP" + prefix + isaResource.Number.ToString("X") + "03");
                    if (File.Exists(outputPath))
                        File.Delete(outputPath);

                    GenerateISP03(outputPath, resConf);
                }
            }
        }

        /// <summary>
        /// The first argument is the full output file path. The true argument lets File.Copy
        /// overwrite an existing target.
        /// </summary>
        private void GenerateISP03(string resConfoutputFolder, string resConf)
        {
            File.Copy(resConf, resConfoutputFolder, true);
        }

        /// <summary>
        /// Returns an empty string when the resource is not file-bound, is not an IIsa5Resource, or
        /// has no storage path. Callers test for string.Empty to skip work.
        /// </summary>
        private string GetResourceFullPath(IAcfResource resource)
        {
            string sourceFolder = String.Empty;
            var fileSystemElement = resource as IAcfFileSystemBound;
            var isaResource = resource as IIsa5Resource;

            if (fileSystemElement != null && isaResource != null)
            {
                var parentFolder = fileSystemElement.GetFileSystemPath(AcfFileSystemBindingKind.Storage);
                if (parentFolder != null)
                {
                    sourceFolder = parentFolder.FullName;
                }
            }
            return sourceFolder;
        }
        /// <summary>
        /// For each resource, writes the code file and then the configuration file. A configuration
        /// that is not an IIsa5Configuration is ignored silently, unlike the embedded-source and
        /// symbol-table variants, which throw.
        /// </summary>
        public void GenerateDeviceBinaryFiles(ZalveLia.Acf.Control.Iec61131.IAcfConfiguration configuration, string outputFolder, bool simulator)
        {
            var is5Configuration = configuration as IIsa5Configuration;
            if (is5Configuration != null)
            {
                foreach (IIsa5Resource resource in is5Configuration.Resources)
                {
                    GenerateResourceCodeFile(resource, outputFolder, simulator);             
                    GenerateResrouceConfigurationFile(resource, outputFolder); 

                }
            }
        }
        /// <summary>
        /// Copies &lt;Configuration&gt;_NetworkConf.xtc from the configuration's storage folder
        /// into outputFolder, if that source exists.
        /// </summary>
        public void GenerateNetworkRoutingFile(ZalveLia.Acf.Control.Iec61131.IAcfConfiguration configuration, string outputFolder)
        {
            var is5Configuration = configuration as IIsa5Configuration;
            if (is5Configuration != null)
            {
                var fileSystemElement = is5Configuration as IAcfFileSystemBound;
                var parentFolder = fileSystemElement.GetFileSystemPath(AcfFileSystemBindingKind.Storage);
                if (fileSystemElement != null)
                {
                    var resourceFolder = parentFolder.FullName;
                    var sourceFile = Path.Combine(resourceFolder, is5Configuration.Name + "_NetworkConf.xtc");

                    if (File.Exists(sourceFile))
                    {
                        // The output name is fixed and does not depend on any resource number, so
                        // there is one routing file per output folder and a later call replaces
                        // it.
                        var outputPath = Path.Combine(outputFolder, "ISPffe0d");
                        if (File.Exists(outputPath))
                            File.Delete(outputPath);
                        File.Copy(sourceFile, outputPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException when resource is not an IIsa5Resource, including when it is
        /// null. Both the file name and its contents come from Isa5Utility.
        /// </summary>
        public void GenerateEmbeddedSourceFile(IAcfResource resource, string outputFolder)
        {
            var isaResource = resource as IIsa5Resource;
            if (isaResource == null)
                throw new ArgumentNullException("Resource");
            var fileName = Isa5Utility.GetEmbeddedSourceFileName(isaResource as Isa5Resource);
            var outputPath = Path.Combine(outputFolder, fileName);
            Isa5Utility.GenerateEmbeddedSourceFile(isaResource, outputPath);
        }

        /// <summary>
        /// Throws if the configuration is not Isa5. Otherwise it writes one embedded source file
        /// per resource, in the order the resources are enumerated.
        /// </summary>
        public void GenerateEmbeddedSourceFiles(ZalveLia.Acf.Control.Iec61131.IAcfConfiguration configuration, string outputFolder)
        {
            var isaConfiguration = configuration as IIsa5Configuration;
            if (isaConfiguration == null)
                throw new ArgumentNullException("Isa5Configuration");
            foreach (IIsa5Resource resource in isaConfiguration.Resources)
            {
                GenerateEmbeddedSourceFile(resource, outputFolder);
            }
        }

        /// <summary>
        /// Throws if the configuration is not Isa5. Otherwise it writes one symbol table file per
        /// resource.
        /// </summary>
        public void GenerateSymbolTableFiles(ZalveLia.Acf.Control.Iec61131.IAcfConfiguration configuration, string outputFolder)
        {
            var isaConfiguration = configuration as IIsa5Configuration;
            if (isaConfiguration == null)
                throw new ArgumentNullException("Isa5Configuration");
            foreach (IIsa5Resource resource in isaConfiguration.Resources)
            {
                GenerateSymbolTableFile(resource, outputFolder);
            }
        }

        /// <summary>
        /// Copies &lt;Name&gt;_SymbolsTarget.xtc under the name given by Isa5Utility and replaces
        /// any earlier output. Nothing happens when the storage path or source file is missing.
        /// </summary>
        public void GenerateSymbolTableFile(IAcfResource resource, string outputFolder)
        {
            var isaResource = resource as IIsa5Resource;
            if (isaResource == null)
                throw new ArgumentNullException("Resource");
            var buildPath = GetResourceFullPath(resource);

            if (buildPath != string.Empty)
            {
                var symSource = Path.Combine(buildPath, isaResource.Name + "_SymbolsTarget.xtc");
                if (File.Exists(symSource))
                {
                    var fileName = Isa5Utility.GetSymbolTableFileName(isaResource as Isa5Resource);
                    var outputPath = Path.Combine(outputFolder, fileName);
                    if (File.Exists(outputPath))
                        File.Delete(outputPath);
                    File.Copy(symSource, outputPath, true);
                }
            }
        }
        /// <summary>
        /// Returns null for a non-Isa5Resource or when there is no DaSession. Otherwise it always
        /// returns the new session object. The subscription is connected, and the session marked
        /// Online and active, only when the active configuration is Online, or is Simulation and
        /// the resource has simulation code. Connect and validity failures throw
        /// InvalidOperationException, which is not caught here.
        /// </summary>
        public ZalveLia.Acf.Fieldbus.Aam.Monitor.IAcfLockMonitoringSession StartMonitoring(IAcfResource resource, uint updateRate, string context)
        {
            if (!(resource is Isa5Resource))
                return null;
            if (DaSession == null)
                return null;
            var lockMonitoringSession = new Isa5LockMonitoringSession(resource as Isa5Resource, this);
            try
            {
                lockMonitoringSession.DaSubscription = new DaSubscription(updateRate, DaSession);
                lockMonitoringSession.DaSubscription.Name = context;

                logger.Debug("Start Monitoring \"" + context + "\"");
                // The active configuration name is looked up through the solution service and
                // compared with the localized Online and Simulation names.
                object s = ((IServiceProvider)resource).GetService(typeof(IAcfSolution2));
                Isa5Resource res = resource as Isa5Resource;
                var configState = ((IAcfSolution2)s).GetActiveConfigurationName((IAcfElement)res);
                string simConfigState = ZalveLia.Acf.Globalization.Debugger.Simulation;
                string onlineConfigState = ZalveLia.Acf.Globalization.Debugger.Online;
                if (configState.Equals(onlineConfigState)
                    || (configState.Equals(simConfigState) && (res as IIsa5Resource).HasSimulationCode))//if active configstate is either simulation or online
                {
                    var connectName = lockMonitoringSession.DaSubscription.Name;
                    if (ResultCode.FAILED(lockMonitoringSession.DaSubscription.Connect(true,
                        true, null)))
                        throw new InvalidOperationException(
                            ZalveLia.ObviFen.Globalization.DeviceManagement.SubscriptionConnectError + connectName);
                    // The table is keyed by the DaSubscription, the same key StopMonitoring
                    // removes. The entry is added before the Valid check.
                    LockMonitoringHashtable.Add(lockMonitoringSession.DaSubscription, lockMonitoringSession);
                    if (lockMonitoringSession.DaSubscription.Valid)
                    {
                        lockMonitoringSession.DaSubscription.DataChanged += LockmonitoringDaSubscription_DataChanged;
                    }
                    else
                        throw new InvalidOperationException(
                            ZalveLia.ObviFen.Globalization.DeviceManagement.InvalidSubscription);
                    string projectName;
                    if (multipleProjectMode)
                    {
                        projectName = resource.FullName.ToLower();
                    }
                    else
                    {
                        projectName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                    }
                    // Item id is the project-qualified resource name plus the lock-list suffix,
                    // using the same first-segment rule as the restricted-access calls.
                    var name = projectName + Getlocklist.ToLower();
                    var monitoringSubscription = CreateSubscription();
                    monitoringSubscription.PropertyChanged += monitoringSubscription_PropertyChanged;
                    // The subscription starts with empty logical and physical values, unlocked,
                    // and with status None, before the session is marked Online and active.
                    monitoringSubscription.LogicalValue = new AcfValue(string.Empty);
                    monitoringSubscription.PhysicalValue = new AcfValue(string.Empty);
                    monitoringSubscription.Locked = false;
                    monitoringSubscription.Item = new DaItem(name, lockMonitoringSession.DaSubscription);
                    lockMonitoringSession.MonitoringSubscription = monitoringSubscription;
                    monitoringSubscription.SetStatus(AcfElementStatus.None);
                    lockMonitoringSession.Status = AcfOnlineStatus.Online;
                    lockMonitoringSession.IsActive = true;
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            return lockMonitoringSession;
        }
        /// <summary>
        /// Stops a session created by StartMonitoring. It cancels any running thread on the
        /// monitoring subscription and unhooks both event handlers. It then removes the
        /// DaSubscription from the session and from LockMonitoringHashtable. Null or non-Isa5
        /// sessions are ignored.
        /// </summary>
        public void StopMonitoring(ZalveLia.Acf.Fieldbus.Aam.Monitor.IAcfLockMonitoringSession monitoringSession)
        {
            if (monitoringSession == null)
                return;
            try
            {
                var isaMonitoringSession = monitoringSession as Isa5LockMonitoringSession;
                if (isaMonitoringSession == null)
                    return;

                if (isaMonitoringSession.MonitoringSubscription != null)
                {
                    var monitoringSubscription = isaMonitoringSession.MonitoringSubscription;
                    if (monitoringSubscription.Thread != null)
                    {
                        monitoringSubscription.Thread.Cancel();
                        monitoringSubscription.Thread = null;
                    }
                    monitoringSubscription.PropertyChanged -= monitoringSubscription_PropertyChanged;
                }
                if (isaMonitoringSession.DaSubscription != null)
                {
                    isaMonitoringSession.DaSubscription.DataChanged -= LockmonitoringDaSubscription_DataChanged;

                    RemoveDaSubscription(isaMonitoringSession.DaSubscription);
                    LockMonitoringHashtable.Remove(isaMonitoringSession.DaSubscription);
                    logger.Debug("Stop Monitoring " + isaMonitoringSession.DaSubscription.Name);
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
        }


        /// <summary>
        /// Falls back to _library only when the base lookup returns null, so services from the base
        /// take precedence.
        /// </summary>
        protected override object GetServiceCustomCore(System.Type serviceType)
        {
            var service = base.GetServiceCustomCore(serviceType);
            if (service == null && _library != null)
            {
                service = _library.GetService(serviceType);
            }
            return service;
        }

        /// <summary>
        /// Its single object parameter matches delegates such as TimerCallback. The state argument
        /// is ignored.
        /// </summary>
        private void ReinitializeVariablesCallback(object state)
        {
            ReinitializeVariables();
        }

        private static bool IsSimulatorProcess(System.Diagnostics.Process x)
        {
            // Case-sensitive substring test on the main module's full path. For example, a path
            // containing "Simul" anywhere matches, but one containing only "simul" does not.
            return x.MainModule.FileName.IndexOf("Simul") != -1;
        }

        private static bool IsSimulatorDevice(IAcfDeviceInfo x)
        {
            // Exact, case-sensitive comparison of the device name.
            return x.Name == "SIMULATOR";
        }
    }
}
