/*
 * Static helpers that decide whether the run-mode download and run-mode change features apply, and
 * that keep variable restriction state in step with the objects referencing variables. Device
 * checks cover initialization, controller model and a minimum firmware major revision. Together
 * with edition they decide whether a command bar is shown or hidden. Pending-change classification
 * compares three image infos (previously downloaded, newly compiled and running) and asks the
 * connected controller about uncommitted changes, giving untested changes priority. Variable
 * helpers gather referenced names from the datalog, recipe and Modbus mapping objects and pass
 * them through an RmdVariableMarker.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalveLia.ObviFen.Control.Iec61131;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.CommandBars;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using ZalveLia.ObviFen.Control;
using ZalveLia.Acf.Control;
using ZalveLia.JALRITO.RMD.Vsx;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.ActivationPkg;
using SELDALOR.Logger;
using SELDALOR.Micro800Controller;
using SELDALOR.RunModeDownload.VariableMarker;
using ZalveLia.VisualStudio.Util;
using EnvDTE;
using ZalveLia.JALRITO.ClientBase.Rmdd;
using ZalveLia.ObviFen.Internal.Control;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800.Globalization;
using SELDALOR.RunModeDownload.EventMgrRMD;

namespace SELDALOR.RunModeDownload
{
    /// <summary>
    /// Define some util methods
    /// </summary>
    internal static class RmdUtilities
    {
        /// <summary>
        /// IsRmdFeatureExistingInDevice treats firmware major revisions below this value as lacking
        /// the feature: a MajorRev of 7 fails and 8 passes.
        /// </summary>
        private const ushort MinFwMajorRev = 8;
        private static CCWLogger logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                return logger ?? (logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        public static bool IsDeveloperEdition
        {
            get
            {
                return FeatureMatrix.IsDeveloperEditionInstall;
            }
        }

        private static DLG_Manager GetDlgManager()
        {
            // A missing object, or one of another type, yields null. GetVariableConsumers passes
            // that null through as a list entry.
            var dlgObject = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_DatalogConfig, ushort.MaxValue) as DatalogObject;
            if (dlgObject != null)
            {
                return dlgObject.DLG_Manager;
            }

            return null;
        }

        private static RCP_Manager GetRcpManager()
        {
            var rcpObject = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_RecipeConfig, ushort.MaxValue) as RecipeObject;
            if (rcpObject != null)
            {
                return rcpObject.RCP_Manager;
            }

            return null;
        }

        private static MB_Server GetModbusMappingObject()
        {
            return DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_MODBUSMAP, ushort.MaxValue) as MB_Server;
        }

        internal static IEnumerable<IVariableConsumer> GetVariableConsumers()
        {
            // The list has three entries, and any of them may be null when the matching object is
            // absent. Callers skip null entries instead of filtering them here.
            return new List<IVariableConsumer> { GetDlgManager(), GetRcpManager(), GetModbusMappingObject() };
        }

        internal static IDeviceInfo GetDeviceInfo()
        {
            return DeviceInfo.Instance;
        }

        internal static bool IsOnline()
        {
            return ConnectedController.Instance.IsOnline;
        }

        internal static IEventManager GetRmdEventManager()
        {
            return _rmdEventManager;
        }

        /// <summary>
        /// The checks run in order, and any failing one returns false: null or uninitialized device
        /// info, no controller, a controller for which IsMicro810 is true, no firmware revision, or
        /// a major revision below MinFwMajorRev.
        /// </summary>
        internal static bool IsRmdFeatureExistingInDevice(IDeviceInfo deviceInfo)
        {
            if (deviceInfo == null)
            {
                return false;
            }

            if (!deviceInfo.Initialized)
            {
                return false;
            }

            var micro800 = deviceInfo.Controller;
            if (micro800 == null)
            {
                return false;
            }

            if (micro800.IsMicro810())
            {
                return false;
            }

            if (micro800.FWOSRevision == null)
            {
                return false;
            }

            if (micro800.FWOSRevision.MajorRev < MinFwMajorRev)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The bar is shown only when both the device supports the feature and the edition is the
        /// developer edition. A capable device on another edition still hides it.
        /// </summary>
        internal static void UpdateRmdModeButtonStatus(IDeviceInfo deviceInfo)
        {
            if (IsRmdFeatureExistingInDevice(deviceInfo) && IsDeveloperEdition)
            {
                ShowAllRmdButtons();
                return;
            }

            HideAllRmdButtons();
        }

        /// <summary>
        /// Same decision as UpdateRmdModeButtonStatus, but based on the edition alone without
        /// looking at any device.
        /// </summary>
        internal static void UpdateRmdModeButtonByEdition()
        {
            if (IsDeveloperEdition)
            {
                ShowAllRmdButtons();
                return;
            }

            HideAllRmdButtons();
        }

        private static void ShowAllRmdButtons()
        {
            // After the bar is made visible, the status querier service refreshes the button icons
            // if it is registered. Hiding the bar does no refresh.
            var cmdBar = GetTargetCommandBar();
            cmdBar.Visible = true;
            var service = Package.GetGlobalService(typeof(IRmdStatusQuerierService)) as IRmdStatusQuerierService;
            if (service != null)
            {
                service.RefreshButtonIcons();
            }
        }

        private static void HideAllRmdButtons()
        {
            var cmdBar = GetTargetCommandBar();
            cmdBar.Visible = false;
        }

        internal static ICCWShellUtilities GetCCWShellUtilities()
        {
            return CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities;
        }

        /// <summary>
        /// Run mode change is available only when the shell utilities exist, the project is an
        /// ZalveLia library with an RMD manager, and no rebuild is needed. The resource must also
        /// report that the online change files exist.
        /// </summary>
        internal static bool IsRmcAvailable()
        {
            if (GetCCWShellUtilities() == null)
            {
                return false;
            }
            var isa5Lib = Micro800Utility.GetMicro800CamProject() as IIsa5Library;
            if (isa5Lib == null)
            {
                return false;
            }

            // The explicit cast treats the library as an IServiceProvider to reach the RMD
            // manager. That cast throws InvalidCastException if the library object does not
            // implement the interface.
            var rmdManager = ((IServiceProvider)isa5Lib).GetService(typeof(ZalveLia.JALRITO.RMD.Vsx.IRmdManager)) as ZalveLia.JALRITO.RMD.Vsx.IRmdManager;
            if (rmdManager == null)
            {
                return false;
            }

            if (rmdManager.IsRebuildNeeded(isa5Lib))
            {
                return false;
            }

            var result = Micro800Utility.GetMicro800Resource() as Isa5Resource;
            if (result == null)
            {
                return false;
            }

            return result.IsOnlineChangeRequiredFilesExist;
        }

        /// <summary>
        /// Is rebuild needed? It only checks ZalveLia project but not check micro800 project.
        /// </summary>
        /// <returns>isRebuildNeeded</returns>
        public static bool IsRebuildNeededZalveLia()
        {
            // A missing project or RMD manager reports false here, which callers read as "no
            // rebuild needed".
            var isa5Lib = Micro800Utility.GetMicro800CamProject() as IIsa5Library;
            if (isa5Lib == null)
            {
                return false;
            }

            var rmdManager = ((IServiceProvider)isa5Lib).GetService(typeof(ZalveLia.JALRITO.RMD.Vsx.IRmdManager)) as ZalveLia.JALRITO.RMD.Vsx.IRmdManager;
            if (rmdManager == null)
            {
                return false;
            }

            return rmdManager.IsRebuildNeeded(isa5Lib);
        }

        /// <summary>
        /// A variable is marked if it is a user-system variable whose Remote is an
        /// IIsa5ResourceUserSystemVariable, or if it is a system variable. Entries that are not
        /// Isa5VariableProxy are left alone, and a null collection returns without work.
        /// </summary>
        internal static void MarkGlobalVariable()
        {
            var globalVars = Micro800Utility.GetGlobalVariables();
            if (globalVars == null)
            {
                return;
            }

            foreach (var globalVar in globalVars)
            {
                var isa5GlbVarMd = globalVar as Isa5VariableProxy;
                if (isa5GlbVarMd != null && isa5GlbVarMd.Kind == AcfVariableKind.UserSystem && isa5GlbVarMd.Remote is IIsa5ResourceUserSystemVariable)
                {
                    VariableUtility.MarkVariable(globalVar);
                }

                if (isa5GlbVarMd != null && isa5GlbVarMd.Kind == AcfVariableKind.SystemVariable)
                {
                    VariableUtility.MarkVariable(globalVar);
                }
            }
        }

        /// <summary>
        /// Returns without changes while debugging, so restriction state is frozen for the session.
        /// Otherwise every name from each non-null consumer goes to the marker, and a name
        /// referenced by two consumers is processed twice.
        /// </summary>
        internal static void UpdateVariableRmdRestrictState()
        {
            var variableConsumers = GetVariableConsumers();
            if (variableConsumers == null)
            {
                return;
            }

            if (SolutionItemsUtil.IsDebugging())
            {
                return;
            }

            var rmdVariableMarker = new RmdVariableMarker(VariableUtility.IsUserDefinedVar);
            foreach (var variableConsumer in variableConsumers)
            {
                if (variableConsumer != null)
                {
                    foreach (var variableName in variableConsumer.GetReferencedVariableName())
                    {
                        rmdVariableMarker.UpdateVariableRmdRestrictState(variableName);
                    }
                }
            }
        }

        /// <summary>
        /// Counts are reset before the consumers are read, so the resulting counts reflect only
        /// current references. Unlike the restrict-state update, this also runs while debugging.
        /// </summary>
        internal static void InitializeVariableReferenceCount()
        {
            RmdVariableMarker.ResetReferenceCount();
            var variableConsumers = GetVariableConsumers();
            if (variableConsumers == null)
            {
                return;
            }

            var rmdVariableMarker = new RmdVariableMarker(VariableUtility.IsUserDefinedVar);
            foreach (var variableConsumer in variableConsumers)
            {
                if (variableConsumer != null)
                {
                    foreach (var variableName in variableConsumer.GetReferencedVariableName())
                    {
                        rmdVariableMarker.MarkVariableWithRefCount(variableName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a null sequence or predicate. Otherwise it returns true as soon as one
        /// variable satisfies the predicate. A sequence that is not already a list is materialized
        /// once before testing.
        /// </summary>
        internal static bool DoesAnyVariableMatched(IEnumerable<IAcfVariable> vars, Func<IAcfVariable, bool> predicate)
        {
            if (vars == null)
            {
                return false;
            }

            if (predicate == null)
            {
                return false;
            }

            var acfVars = vars as IList<IAcfVariable> ?? vars.ToList();
            if (!acfVars.Any())
            {
                return false;
            }

            return acfVars.Any(predicate);
        }

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentException when the POU is not an
        /// IIsa5Pou. Otherwise it reports the POU's IsInterrupt flag.
        /// </summary>
        internal static bool IsInterruptPou(IAcfPou acfPou)
        {
            if (acfPou == null)
            {
                throw new ArgumentNullException(" acfPou can't be null");
            }

            var isa5pou = acfPou as IIsa5Pou;
            if (!(acfPou is IIsa5Pou))
            {
                throw new ArgumentException(" Fail to cast acfPou to IIsa5Pou type");
            }

            return isa5pou.IsInterrupt;
        }

        /// <summary>
        /// Handles only a change of the Name property on a marked variable: it unmarks the variable
        /// and cleans the project with false. Other properties, unmarked variables, non-variable
        /// senders and null args are ignored.
        /// </summary>
        internal static void VariablePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var variable = sender as IAcfVariable;
            if (variable == null || e == null)
            {
                return;
            }

            if (e.PropertyName != "Name")
            {
                return;
            }

            if (!VariableUtility.IsMarkedVariable(variable))
            {
                return;
            }

            VariableUtility.UnmarkVariable(variable);
            Micro800Utility.CleanMicro800Project(false);
        }

        /// <summary>
        /// Only unmark user defined variable in current project.
        /// </summary>
        internal static void UnmarkLocalVariableInCurrentProject()
        {
            var localVariables = Micro800Utility.GetLocalVariableInCurrentProject();
            // Coalescing null to an empty sequence keeps ToList from throwing. The check below
            // then returns early for both a null and an empty result.
            var localVariableList = localVariables as IList<IAcfVariable> ?? (localVariables ?? Enumerable.Empty<IAcfVariable>()).ToList();
            if (localVariables == null || !localVariableList.Any())
            {
                return;
            }

            var rmdVariableMarker = new RmdVariableMarker(VariableUtility.IsUserDefinedVar);
            foreach (var localVariable in localVariableList)
            {
                // Each local variable gets the same restrict-state update that referenced names
                // receive, using the user-defined-variable filter.
                rmdVariableMarker.UpdateVariableRmdRestrictState(localVariable);
            }
        }

        /// <summary>
        /// Get RMD CCW operations.
        /// </summary>
        /// <returns>CCW operation object</returns>
        internal static ICcwRmddOperations GetCcwRmddOperations()
        {
            // Returns null when there is no service provider or the service is not an
            // ICcwRmddOperations.
            var serviceProvider = SolutionItemsUtil.GetServiceProvider();
            if (serviceProvider == null)
            {
                return null;
            }

            return serviceProvider.GetService(typeof(SCcwRmddOperations)) as ICcwRmddOperations;
        }

        /// <summary>
        /// If the CRC of the previously downloaded project and the one running on the controller are the same.
        /// </summary>
        /// <param name="previousImageInfo">previously downloaded project data</param>
        /// <param name="compiledImageInfo">image info created by ZalveLia runtime dll</param>
        /// <param name="runningImageInfo">controller running project info</param>
        /// <returns>isMatch</returns>
        internal static bool IsCrcMatchWithController(IIsa5ResourceImageInfo previousImageInfo, IIsa5ResourceImageInfo compiledImageInfo, IIsa5ResourceImageInfo runningImageInfo)
        {
            // Offline always gives false, whatever the image data. With no previous image, only
            // compiled against running counts. Otherwise a match of either previous or compiled
            // with running is enough: previous matching running while compiled differs returns
            // true.
            if (!IsOnline())
            {
                return false;
            }

            if (previousImageInfo == null)
            {
                return AcfUtil.IsImageInfoMatch(compiledImageInfo, runningImageInfo);
            }

            if (AcfUtil.IsImageInfoMatch(previousImageInfo, runningImageInfo))
            {
                return true;
            }

            return AcfUtil.IsImageInfoMatch(compiledImageInfo, runningImageInfo);
        }

        internal static RmcPendingChangesType HaveRmcPendingChanges(IMicro800ConnectedController connectedController, IIsa5ResourceImageInfo previousImageInfo, IIsa5ResourceImageInfo compiledImageInfo, IIsa5ResourceImageInfo runningImageInfo)
        {
            // Classification happens only when run-mode change is available and the CRC check
            // passes; otherwise the result is NoPendingChanges.
            if (!(IsRmcAvailable() && IsCrcMatchWithController(previousImageInfo, compiledImageInfo, runningImageInfo)))
            {
                return RmcPendingChangesType.NoPendingChanges;
            }

            // Both helpers run before the checks, so the controller is queried for uncommitted
            // changes even when untested changes decide the result.
            var uncommitted = HaveUncommittedChanges(connectedController);
            var untested = HaveUntestedChanges(previousImageInfo, compiledImageInfo, runningImageInfo);

            // Untested wins when both are true. A null from either helper counts as no change.
            if (untested.HasValue && untested.Value)
            {
                return RmcPendingChangesType.Untested;
            }

            if (uncommitted.HasValue && uncommitted.Value)
            {
                return RmcPendingChangesType.Uncommitted;
            }

            return RmcPendingChangesType.NoPendingChanges;
        }

        /// <summary>
        /// Acts only when an RMD session is in progress and test logic is not already active.
        /// Debugging starts with false before the EnterTestLogic task executes.
        /// </summary>
        internal static void EnterTestModeForUncommittedChanges()
        {
            var querier = new RmdStatusQuerier();
            if (querier.IsInTestLogic())
            {
                return;
            }

            if (!querier.IsInRmd())
            {
                return;
            }

            ConnectedController.Instance.StartDebugging(false);
            var task = RmdFacade.GetExecutableTask(TaskTypes.EnterTestLogic);
            task.Execute();
        }

        /// <summary>
        /// Returns an empty string when no RMD session is active or the controller is offline.
        /// connectedController is dereferenced once a session is active, so it must be non-null
        /// then.
        /// </summary>
        internal static string BuildPendingChangeMessage(string action, IMicro800ConnectedController connectedController, IIsa5ResourceImageInfo previousImageInfo, IIsa5ResourceImageInfo compiledImageInfo, IIsa5ResourceImageInfo runningImageInfo)
        {
            var isInRmd = RmdFacade.GetRmdStatusQuerier().IsInRmd();
            if (!isInRmd)
            {
                return string.Empty;
            }

            var isOnline = connectedController.IsOnline;
            if (!isOnline)
            {
                return string.Empty;
            }

            var untested = HaveUntestedChanges(previousImageInfo, compiledImageInfo, runningImageInfo);
            var uncommitted = HaveUncommittedChanges(connectedController);
            string message = string.Empty;
            // The untested message takes precedence. The uncommitted message receives action as
            // its format argument, and when neither applies the result stays empty.
            if (untested.HasValue && untested.Value)
            {
                message = PresentationAndUIRes.RmcQuitUntestedChangesMessage;
            }
            else if (uncommitted.HasValue && uncommitted.Value)
            {
                message = string.Format(PresentationAndUIRes.RmcQuitUncommittedChangeMessage, action);
            }

            return message;
        }

        internal static bool IsRmcInProgress()
        {
            return RmdFacade.GetRmdStatusQuerier().IsInRmd();
        }

        internal static bool IsCompilationUpToDate()
        {
            // A dirty project counts as out of date even if the controller reports its compilation
            // as current.
            if (Micro800Utility.IsProjectDirty())
            {
                return false;
            }

            return ConnectedController.Instance.IsCompilationUpToDate;
        }

        internal static bool? HaveUntestedChanges(IIsa5ResourceImageInfo previousImageInfo, IIsa5ResourceImageInfo compiledImageInfo, IIsa5ResourceImageInfo runningImageInfo)
        {
            var isIsa5ProjUptodate = IsCompilationUpToDate();
            // A run-mode change in progress with out-of-date compilation is reported as untested
            // before availability and online status are even checked.
            if (IsRmcInProgress() && !isIsa5ProjUptodate)
            {
                return true;
            }

            if (!IsRmcAvailable())
            {
                return false;
            }

            if (!IsOnline())
            {
                return false;
            }

            // Null can come back from here when running or compiled image info is missing.
            return InnerHaveUntestedChanges(isIsa5ProjUptodate, previousImageInfo, compiledImageInfo, runningImageInfo);
        }

        internal static bool? HaveUncommittedChanges(IMicro800ConnectedController connectedController)
        {
            if (!IsOnline())
            {
                return false;
            }

            return InnerHaveUncommittedChanges(connectedController);
        }

        /// <summary>
        /// Returns null for a null controller, or when HasUncommittedChanges throws
        /// ApplicationException, which is logged at debug level. Exceptions of other types
        /// propagate to the caller.
        /// </summary>
        internal static bool? InnerHaveUncommittedChanges(IMicro800ConnectedController connectedController)
        {
            if (connectedController == null)
            {
                return null;
            }

            var hasUncommittedChanges = false;
            try
            {
                hasUncommittedChanges = connectedController.HasUncommittedChanges();
            }
            catch (ApplicationException e)
            {
                Logger.Debug(e.Message);
                return null;
            }

            return hasUncommittedChanges;
        }

        internal static bool? InnerHaveUntestedChanges(bool isIsa5ProjUptodate, IIsa5ResourceImageInfo previousImageInfo, IIsa5ResourceImageInfo compiledImageInfo, IIsa5ResourceImageInfo runningImageInfo)
        {
            if (runningImageInfo == null)
            {
                return null;
            }

            if (compiledImageInfo == null)
            {
                return null;
            }

            // Without a previous image, changes are untested when the project is not up to date
            // and the running image matches the compiled one per AcfUtil.IsImageInfoMatch.
            if (previousImageInfo == null)
            {
                return !isIsa5ProjUptodate && AcfUtil.IsImageInfoMatch(runningImageInfo, compiledImageInfo);
            }

            if (isIsa5ProjUptodate)
            {
                // When up to date, changes are untested when running matches previous but previous
                // differs from compiled. Example: running = previous and compiled differs gives
                // true; all three equal gives false.
                return AcfUtil.IsImageInfoMatch(runningImageInfo, previousImageInfo) && !AcfUtil.IsImageInfoMatch(previousImageInfo, compiledImageInfo);
            }

            // With a previous image and an out-of-date project, changes are untested exactly when
            // running matches compiled.
            return AcfUtil.IsImageInfoMatch(runningImageInfo, compiledImageInfo);
        }

        private static CommandBar GetTargetCommandBar()
        {
            // This is for Run Mode commandbar: DEV_GUID_COMMAND_BAR_RUN_MODE
            Guid cmdbarGuid = new Guid("F7D232CD-B8F1-4195-B39A-57B6D2005E14");
            // The bar is looked up through IVsProfferCommands on every call. The as-cast yields
            // null for anything that is not a CommandBar.
            return (VsServiceUtils.GetGlobalService(typeof(IVsProfferCommands)) as IVsProfferCommands).FindCommandBar(IntPtr.Zero, ref cmdbarGuid, 4352) as CommandBar;
        }

        /// <summary>
        /// The field initializer runs no later than the first read of this field. By the time
        /// GetRmdEventManager hands it out, the RmdEventManager constructor has published its event
        /// enum. Every call returns this same instance.
        /// </summary>
        private static IEventManager _rmdEventManager = new RmdEventManager();
    }
}
