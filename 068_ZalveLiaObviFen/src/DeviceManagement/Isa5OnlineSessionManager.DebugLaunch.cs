/*
 * Starts debug sessions for a control resource, either on the calling thread or by queuing the
 * work on a thread pool, and runs the IDE-side checks before a debug launch. The start methods
 * share state with the rest of the manager through _startingDebug, Status, StartIOPanel, DaSession
 * and multipleProjectMode. They build lowercase OPC item prefixes from resource names and may
 * start simulation before calling Debug. The launch check walks the startup projects, the build
 * state, the OPC server process and, for the Online configuration, each live target's lock, CRC
 * and version values read over OPC DA. It returns an HRESULT that is E_FAIL on the first failed
 * check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using Amib.Threading;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench;
using log4net;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using Thread = System.Threading.Thread;
using Process = System.Diagnostics.Process;
using System.Windows.Forms;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Manages the online debug sessions of an ZalveLia 5 control library.
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {

        #region [Method]

        #region "Start download"
        /// <summary>
        /// Starts the debug.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <returns></returns>
        protected override IAcfDebugSession StartDebugCore(IAcfResource resource)
        {
            // Stays null only if the constructor is never reached; the argument exceptions caught
            // below can also fire after the session exists, and then the half-started session is
            // still returned.
            Isa5BreakDebugSession result = null;
            // Cleared only on the path that reaches Debug, so any exception that leaves the method
            // earlier leaves it true.
            _startingDebug = true;
            try
            {
                //connect to OPC 
                if (DaSession == null)
                    logger.Debug("Start OPC connection for " + resource.Name + " Debug");
                // The if above has no braces, so only the log line depends on DaSession being
                // null; InitDaSession runs on every call.
                InitDaSession(resource, false); //synchronous
                string resourceFullName;
                string configFullName;
                // In multiple-project mode the whole full name is kept. Otherwise everything up to
                // and including the first dot is dropped, so "Lib.Config1.Res1" becomes
                // "config1.res1". A name with no dot gives IndexOf -1, so the whole name is kept.
                if (multipleProjectMode)
                {
                    resourceFullName = resource.FullName.ToLower();
                    configFullName = ((Isa5Configuration)resource.Parent).FullName.ToLower();
                }
                else
                {
                    resourceFullName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                    configFullName = ((Isa5Configuration)resource.Parent).FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                }

                // The InvalidOperationException instances thrown below are not among the caught
                // types, so they reach the caller.
                result = new Isa5BreakDebugSession(resource, resourceFullName);


                //Simulation mode
                var solution = ((IAcfSolution2)resource.GetService(typeof(IAcfSolution2)));
                var library = (Isa5Library)resource.Root;

                // Simulation handling applies only when the active configuration name equals the
                // localized Simulation string exactly.
                string configName = solution.GetActiveConfigurationName(resource);
                string configSimulation = ZalveLia.Acf.Globalization.Debugger.Simulation;

                if (configName.Equals(configSimulation) && ((Isa5Resource)resource).HasSimulationCode)
                {
                    DTE dte = (DTE)library.GetService(typeof(DTE));
                    IEnumerable<IAcfProject> projects = solution.GetStartupProjects();

                    //if IO Panel open already
                    Process[] ioPanelProcess = Process.GetProcessesByName("ZALVELIA");

                    //check IO panel start condition (support 1 project at a time since shutdown IPC)
                    if (projects.Count() > 1)
                    {
                        // With several startup projects, launch is rejected only when this
                        // resource's project file name contains the first startup project's name;
                        // otherwise simulation continues.
                        if (solution.GetProjectFileName(resource).Contains(projects.First().Name))
                        {
                            // The false argument stops the debugger without waiting for it to
                            // return to design mode, before the exception is thrown.
                            dte.Debugger.Stop(false);
                            throw new InvalidOperationException(
                            Globalization.DeviceManagement.MultipleStartupProjectsSimulationError);
                        }
                    }
                    else
                    {
                        // With one or zero startup projects, any process already running under
                        // that name blocks the launch.
                        if (ioPanelProcess.Length > 0)
                        {
                            dte.Debugger.Stop(false);
                            throw new InvalidOperationException(Globalization.DeviceManagement.TargetAlreadyRunningError);
                        }
                    }

                    //start io panel
                    StartIOPanel = true;
                    // Only the first resource of the first configuration starts the simulation, so
                    // a library with several resources simulates once; the other resources go
                    // straight on to Debug.
                    if (library.Configurations[0].Resources[0] == resource)
                    {
                        Simulate(resource.GetThreadElements<IAcfConfiguration>().FirstOrDefault());
                    }
                }
                else if (configName.Equals(configSimulation) && !((Isa5Resource)resource).HasSimulationCode)
                {
                    // Status is set to Failed before throwing so the manager reports the failure.
                    // The message ends with the resource's full name.
                    Status = AcfOnlineStatus.Failed;
                    var eX = new InvalidOperationException(Globalization.DeviceManagement.CodeForSimulationFalse + resource.FullName);
                    logger.Warn(eX.Message);
                    throw eX;
                }

                //start debug
                _startingDebug = false;
                // Set before Debug runs, on the calling thread, so Status already reads Running
                // while Debug is still working.
                Status = AcfOnlineStatus.Running;
                Debug(resource, resourceFullName, configFullName, result);
            }
            catch (ArgumentOutOfRangeException eX)
            {
                // Only argument-range and argument-null errors are logged and swallowed here;
                // everything else propagates.
                Log(eX);
            }
            catch (ArgumentNullException eX)
            {
                Log(eX);
            }
            return result;
        }

        /// <summary>
        /// Starts the debug asynchronous.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        protected override IAcfDebugSession StartDebugAsyncCore(IAcfResource resource)
        {
            // Follows the same naming and simulation rules as the synchronous start, but it does
            // not open the OPC session and it does not check IO panel processes or startup-project
            // counts.
            Isa5BreakDebugSession breakDebugSession = null;
            _startingDebug = true;
            try
            {
                string resourceFullName;
                string configFullName;
                if (multipleProjectMode)
                {
                    resourceFullName = resource.FullName.ToLower();
                    configFullName = ((Isa5Configuration)resource.Parent).FullName.ToLower();
                }
                else
                {
                    resourceFullName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                    configFullName = ((Isa5Configuration)resource.Parent).FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                }
                breakDebugSession = new Isa5BreakDebugSession(resource, resourceFullName);

                var solution = ((IAcfSolution2)resource.GetService(typeof(IAcfSolution2)));
                var library = (Isa5Library)resource.Root;
                string configName = solution.GetActiveConfigurationName(resource);
                string configSimulation = ZalveLia.Acf.Globalization.Debugger.Simulation;
                // Unlike the synchronous path, this flag is set for every resource, whether or not
                // simulation is active.
                StartIOPanel = true;

                //simulation configuration with simulation code
                if (configName.Equals(configSimulation) && ((Isa5Resource)resource).HasSimulationCode
                    && base.Status != AcfOnlineStatus.Running && base.Status != AcfOnlineStatus.Failed)
                {
                    Simulate(resource.GetThreadElements<IAcfConfiguration>().FirstOrDefault());
                }

                //simulation configuration with no simulation code
                else if (configName.Equals(configSimulation) && !((Isa5Resource)resource).HasSimulationCode)
                {
                    Status = AcfOnlineStatus.Failed;
                    var eX = new InvalidOperationException(Globalization.DeviceManagement.CodeForSimulationFalse + resource.FullName);
                    logger.Warn(eX.Message);
                    throw eX;
                }

                // simulation configuration and multiple resources and ZalveLia isnt running
                else if (configName.Equals(configSimulation) && ((Isa5Configuration)library.Configurations[0]).Resources.Count > 1 && base.Status != AcfOnlineStatus.Running)
                {
                    return breakDebugSession;
                }

                //start debug
                _startingDebug = false;
                // Debug runs on a pool thread and the session is returned at once. A failure
                // inside Debug is not thrown; it is reported through NotifyCompleted with the
                // exception and false.
                ThreadPool.QueueWorkItem(() =>
                                         {
                                             try
                                             {
                                                 Debug(resource, resourceFullName, configFullName, breakDebugSession);
                                             }
                                             catch (Exception ex)
                                             {
                                                 breakDebugSession.NotifyCompleted(ex, false, null);
                                             }
                                         }
                );
            }
            catch (ArgumentNullException eX)
            {
                Log(eX);
            }
            catch (ArgumentOutOfRangeException eX)
            {
                Log(eX);
            }
            catch (ArgumentException eX)
            {
                Log(eX);
            }
            catch (NotSupportedException eX)
            {
                Log(eX);
            }
            catch (InvalidCastException eX)
            {
                Log(eX);
            }
            catch (ThreadStateException eX)
            {
                Log(eX);
            }
            catch (OutOfMemoryException eX)
            {
                Log(eX);
            }
            return breakDebugSession;
        }


        #endregion

        /// <summary>
        /// Called when [before debug launch core].
        /// </summary>
        /// <param name="library">The library.</param>
        /// <returns></returns>
        public override int OnBeforeDebugLaunchCore(IAcfLibrary library)
        {
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            // StartupProjects holds the unique names of the startup projects. When it is null or
            // empty, every check below is skipped and S_OK is returned.
            Array startupProjects = dte.Solution.SolutionBuild.StartupProjects as Array;
            // A one-element array whose element is never set; it is passed as an extra argument to
            // each OPC read.
            var projects = new string[1];
            // Zero stands for "not read", and the mismatch tests below ignore any pair where
            // either side is zero.
            int compilationversion = 0;
            uint compilationcrc = 0;
            int runningversion = 0;
            uint runningcrc = 0;

            try
            {
                //Activate the main window 
                var ide = (DTE2)Package.GetGlobalService(typeof(DTE));
                if (ide != null)
                    ide.ToolWindows.OutputWindow.Parent.Activate();

                //First verify if Projects are part of the current solution 
                if (startupProjects != null && startupProjects.Length > 0)
                {
                    string configurationName = dte.Solution.SolutionBuild.ActiveConfiguration.Name;
                    foreach (object selectedProject in startupProjects)
                    {
                        try
                        {
                            // Solution.Item throws ArgumentException for a name that is not in the
                            // solution, which aborts the launch with a message naming the project
                            // file without its extension.
                            dte.Solution.Item(selectedProject);
                        }
                        catch (ArgumentException)
                        {
                            string err = string.Format(Globalization.DeviceManagement.ProjectNotUnderSolution,
                                Path.GetFileNameWithoutExtension(selectedProject.ToString()));
                            AcfOutputUtility.OutputService.WriteToStatusBar(err);
                            AcfOutputUtility.OutputService.PrintToOutputWindow(err, true);
                            logger.Info(err);
                            return VSConstants.E_FAIL;
                        }
                    }

                    //Make sure all selected ObviFen 5 have had their latest Build done before performing the debug. If not, request new build.
                    BuildIfNecessary((Isa5Library)library);

                    //verify if there is some error in building     
                    if (IsBuildErrors())
                    {
                        logger.Error(Globalization.DeviceManagement.BuildErrors);
                        AcfOutputUtility.OutputService.PrintToOutputWindow(Globalization.DeviceManagement.BuildErrors, true);
                        return VSConstants.E_FAIL;
                    }

                    //Button Debug is clicked and the current Solution configuration has its active configuration set to Online : Kill the OPc Server
                    if (_externalSessionList == null || !_externalSessionList.Any())
                    {
                        if (startupProjects.Length == 1 || library.Name.Equals(Path.GetFileNameWithoutExtension(startupProjects.GetValue(0).ToString())))
                        {
                            KillOpcServerIfRunning();
                        }
                    }

                    //Check Network Configuration if there is Resource running with the same name
                    if (configurationName.Equals(ZalveLia.Acf.Globalization.Debugger.Online))
                    {
                        foreach (Isa5Configuration configuration in (IEnumerable<IAcfConfiguration>)((Isa5Library)library).Configurations)
                        {
                            //verify if target is alive
                            if (!IsTargetAlive(configuration, false))
                            {
                                string mess = Globalization.DeviceManagement.TargetRunningDevice + configuration.Name + Globalization.DeviceManagement.IsNotAlive;
                                AcfOutputUtility.OutputService.WriteToStatusBar(mess);
                                AcfOutputUtility.OutputService.PrintToOutputWindow(mess, true);
                                logger.Error(mess);
                            }
                            else
                            {
                                //verify password
                                configuration.ValidateTargetPassword();

                                //update capabilities
                                IsCapabilitiesSync(configuration.Resources.FirstOrDefault());

                                if (!configuration.IsTargetLocked)
                                {
                                    //verify if resource has same name in Opc Server but better to verify in Online save memory if resource is in A5w file
                                    foreach (
                                        Isa5Resource resource in
                                            configuration.Resources.Cast<Isa5Resource>()
                                                .Where(res => IsResourceActive(configuration, res.Number, false)))
                                    {
                                        //verify CRC
                                        string resourceFullName = multipleProjectMode ? (resource).FullName.ToLower() : resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();

                                        ValueQT[] values;
                                        int[] results;
                                        //OPC returned an Error code
                                        if (ResultCode.FAILED(DaSession.Read(0, new[] { resourceFullName + Compilationcrc.ToLower() }, projects, out values, out results, null)) || results.FirstOrDefault() != 0)
                                        {
                                            DisconnectDaSession();
                                            return VSConstants.E_FAIL;
                                        }
                                        uint outValue;
                                        // The four compared variables are declared outside the
                                        // loop, so a value that fails to parse leaves the one read
                                        // for the previous resource.
                                        if (values[0] != null && values[0].Data != null && uint.TryParse(values[0].Data.ToString(), out outValue))
                                        {
                                            compilationcrc = outValue;
                                        }
                                        DaSession.Read(0, new[] { resourceFullName + Runningcrc.ToLower() }, projects, out values, out results, null);
                                        if (values[0] != null && values[0].Data != null && uint.TryParse(values[0].Data.ToString(), out outValue))
                                        {
                                            runningcrc = outValue;
                                        }

                                        //verify version

                                        DaSession.Read(0, new[] { resourceFullName + Compilationversion.ToLower() }, projects, out values, out results, null);
                                        int intOutValue;
                                        if (values[0] != null && values[0].Data != null && int.TryParse(values[0].Data.ToString(), out intOutValue))
                                        {
                                            compilationversion = intOutValue;
                                        }
                                        DaSession.Read(0, new[] { resourceFullName + Runningversion.ToLower() }, projects, out values, out results, null);
                                        if (values[0] != null && values[0].Data != null && int.TryParse(values[0].Data.ToString(), out intOutValue))
                                        {
                                            runningversion = intOutValue;
                                        }

                                        // A CRC mismatch always stops the session. For example,
                                        // 4660 against 4661 stops it, while 0 against any value is
                                        // skipped.
                                        if (compilationcrc != runningcrc && compilationcrc != 0 && runningcrc != 0)
                                        {
                                            MessageBox.Show(
                                                Globalization.DeviceManagement.CrcMismatchError + Environment.NewLine +
                                                Globalization.DeviceManagement.OnlineSessionStopped,
                                                dte.MainWindow.Caption, MessageBoxButtons.OK,
                                                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                            DisconnectDaSession();
                                            return VSConstants.E_FAIL;
                                        }
                                        // A version mismatch only warns. Yes moves on to the next
                                        // resource, and No disconnects and fails the launch.
                                        if (compilationversion != runningversion && compilationversion != 0 && runningversion != 0)
                                        {
                                            DialogResult result =
                                                    MessageBox.Show(
                                                        Globalization.DeviceManagement.VersionMismatchError +
                                                            Globalization.DeviceManagement.ForResource +
                                                            resource.Name + Globalization.DeviceManagement.Continue,
                                                        dte.MainWindow.Caption, MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                            if (result == DialogResult.No)
                                            {
                                                DisconnectDaSession();
                                                return VSConstants.E_FAIL;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    string mess = Globalization.DeviceManagement.PasswordError;
                                    AcfOutputUtility.OutputService.WriteToStatusBar(mess);
                                    AcfOutputUtility.OutputService.PrintToOutputWindow(mess, true);
                                    DisconnectDaSession();
                                    return VSConstants.E_FAIL;
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
                string err = Globalization.DeviceManagement.DebugLaunchCanceled;
                AcfOutputUtility.OutputService.WriteToStatusBar(err);
                AcfOutputUtility.OutputService.PrintToOutputWindow(err, true);
                logger.Info(err);
                return VSConstants.E_FAIL;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Waits the until opc server shutdown.
        /// </summary>
        /// <param name="nbOfRetry">The nb of retry.</param>
        public void WaitUntilOpcServerShutdown(int nbOfRetry)
        {
            // Polls once a second and stops early as soon as no matching server process is found,
            // so 5 gives at most about five seconds. A count of zero or less returns at once, and
            // the caller is not told whether the server stopped.
            for (var i = 0; IsOpcServerRunning(false) && i < nbOfRetry; i++)
                Thread.Sleep(1000);
        }

        /// <summary>
        /// Determines whether is OPC server running.
        /// </summary>
        /// <param name="showMessage">if set to <c>true</c> [show message].</param>
        /// <returns>
        /// 	<c>true</c> if is OPC server running; otherwise, <c>false</c>.
        /// </returns>
        public bool IsOpcServerRunning(bool showMessage = true)
        {
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            // With no configured server name, no process can match, so false is returned.
            if (string.IsNullOrEmpty(OPCServerName))
                return false;

            // A process matches when its name equals OPCApplicationName ignoring case and its main
            // module's product name equals OPCServerName exactly.
            IEnumerable<Process> processes = Process.GetProcesses().Where(process =>
                                                                  process.ProcessName.Equals(OPCApplicationName, StringComparison.CurrentCultureIgnoreCase) &&
                                                                  process.MainModule.FileVersionInfo.ProductName != null && process.MainModule.FileVersionInfo.ProductName.Equals(OPCServerName));
            if (!processes.Any())
                return false;

            // A server this manager started counts as running, but no message is shown for it.
            if (_opcServerIsStarted)
                return true;

            if (!showMessage)
                return true;

            // The setting only decides whether the message box appears; true is returned either
            // way.
            if (Isa5Settings.Current.ShowOPCServerRunning)
            {
                MessageBox.Show(ZalveLia.ObviFen.Globalization.DeviceManagement.OpcServerRunning,
                        dte.MainWindow.Caption, MessageBoxButtons.OK,
                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            return true;
        }

        /// <summary>
        /// Kills the opc server if running.
        /// </summary>
        /// <returns></returns>
        public bool KillOpcServerIfRunning()
        {
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            if (string.IsNullOrEmpty(OPCServerName))
                return false;

            // The query is lazy; Any and FirstOrDefault each run it again over a fresh process
            // list, and only the first match is killed.
            IEnumerable<Process> processes = Process.GetProcesses().Where(process =>
                                                                  process.ProcessName.Equals(OPCApplicationName, StringComparison.CurrentCultureIgnoreCase) && 
                                                                  process.MainModule.FileVersionInfo.ProductName != null && process.MainModule.FileVersionInfo.ProductName.Equals(OPCServerName));
            if (!processes.Any())
                return false;

            // A server started by this manager is never killed here.
            if (_opcServerIsStarted)
                return true;

            // When asking is enabled, answering No leaves the server running and the method still
            // returns true.
            if (Isa5Settings.Current.AskKillOPCServerRunning)
            {
                DialogResult result =
                    MessageBox.Show(ZalveLia.ObviFen.Globalization.DeviceManagement.KillOPCServer,
                                    dte.MainWindow.Caption, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        processes.FirstOrDefault().Kill();
                        if (logger != null) logger.Warn("Kill OPC server: " + OPCServerName);
                    }
                    catch (InvalidOperationException)
                    {
                        //ignore if the process has already exited.
                    }                  
                }
            }
            else
            {
                // Without the prompt the server is always killed, and the optional message only
                // informs the user.
                if (Isa5Settings.Current.ShowOPCServerRunning)
                {
                    MessageBox.Show(ZalveLia.ObviFen.Globalization.DeviceManagement.OpcServerRunning,
                            dte.MainWindow.Caption, MessageBoxButtons.OK,
                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                try
                {
                    processes.FirstOrDefault().Kill();
                    if (logger != null) logger.Warn("Kill OPC server: " + OPCServerName);
                }
                catch (InvalidOperationException)
                {
                    //ignore if the process has already exited.
                }
            }
            // True means a matching process was found, not that it was killed.
            return true;
        }

        /// <summary>
        /// Determines whether there is some build errors from the Visual Studio Build Errors pane.
        /// </summary>
        /// <returns>true if build errors have been reported</returns>
        public static bool IsBuildErrors()
        {
            DTE2 dte = (DTE2)Package.GetGlobalService(typeof(DTE));
            // Only high-level items count, so warnings and messages never block a launch.
            for (int item = 1; item <= dte.ToolWindows.ErrorList.ErrorItems.Count; item++)//item is a one based index, VS06 bug?
                if (dte.ToolWindows.ErrorList.ErrorItems.Item(item).ErrorLevel == vsBuildErrorLevel.vsBuildErrorLevelHigh)//item is a one based index, VS06 bug?
                    return true;
            return false;
        }

        /// <summary>
        /// Determines whether is project compiled.
        /// </summary>
        /// <returns>
        /// <c>true</c> if is project compiled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsProjectCompiled()
        {
            // GetDirectoryName returns null for a root path, and in that case the project counts
            // as not compiled.
            if (Path.GetDirectoryName(Library.GetFileSystemPath(AcfFileSystemBindingKind.Conventional).FullName) != null)
            {
                // The only sign of compilation is a NetworkConf.xtc file next to the library's
                // conventional file; its content and age are not checked.
                var compiledFileName = Path.Combine(Path.GetDirectoryName(Library.GetFileSystemPath(AcfFileSystemBindingKind.Conventional).FullName),
                    "NetworkConf.xtc");
                if(File.Exists(compiledFileName))
                {
                    return true;
                }
            }
            return false;
        }


        #endregion
    }
}
