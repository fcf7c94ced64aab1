/*
 * Decides whether the solution must be saved and rebuilt before a download, and opens an online
 * debug session for one resource over an OPC DA session. The build check looks first for unsaved
 * editor documents and then for stale resource compilations or a dirty library. It then either
 * prompts the user, builds at once, or does nothing, depending on the stored download option;
 * Cancel aborts the caller with an exception. The debug setup optionally enables redundancy and
 * loads the download order of program units. It then creates up to three subscriptions and
 * registers each under debugSync so the shared DebugDaSubscriptionDataChanged handler can map it
 * back to its session. After binding items and reading the stored resource list, it connects and
 * re-applies the resource's breakpoints.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Options;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Iec61131;
using log4net;
using log4net.Core;
using Microsoft.VisualStudio.Shell;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using Process = System.Diagnostics.Process;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Concrete implementation of IAcfOnlineSessionManager for ObviFen
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        /// <summary>
        /// Build without asking if is necessary
        /// </summary>
        /// <param name="library">Project library</param>
        public static void BuildIfNecessary(Isa5Library library)
        {
            // The DTE document collection is 1-based, so the loop runs i from 1 to Count
            // inclusive; iLast is Count + 1 for that reason.
            var dte = (global::EnvDTE.DTE)Package.GetGlobalService(typeof(global::EnvDTE.DTE));

            // userChoice stays No unless the dialog or the AlwaysBuild option turns it into Yes or
            // Cancel, so "no build needed" and "NeverBuild" both end with no action.
            DialogResult userChoice = DialogResult.No;
            bool build = false;

            // Detect dirty documents.
            for (int i = 1, iLast = dte.Documents.Count + 1; i < iLast; i++)
            {
                var document = dte.Documents.Item(i);
                // Unsaved documents force a build, except the deployment document, which is left
                // out of the dirty check.
                if (document != null && !document.Saved && !document.Name.Equals("Deployment.isadpl"))
                {
                    logger.InfoFormat("Document: '{0}' is dirty.", document.Name);
                    build = true;
                    break;
                }
            }

            // The resource and library check runs only when no dirty document was found, since
            // build is already decided otherwise.
            if (!build)
            {
                foreach (Isa5Configuration configuration in library.Configurations)
                {
                    foreach (Isa5Resource resource in configuration.Resources)
                    {
                        // A dirty library marks the build on the first resource reached, but only
                        // if some configuration has at least one resource. The break leaves just
                        // the inner loop; later configurations are still visited with build
                        // already true.
                        if (!resource.IsCompilationUpToDate() || library.IsDirty)
                        {
                            if (library.IsDirty)
                                logger.Info("Library is dirty.");
                            else
                                logger.InfoFormat("Resource: '{0}' compilation is not up-to-date.", resource.FullName);
                            build = true;
                            break;
                        }
                    }
                }
            }

            // With PromptToBuild the user decides; with AlwaysBuild the else branch below builds
            // silently; any other option leaves userChoice at No.
            if (library != null 
                && build 
                && DeviceManagementOption.Instance.GetDownloadOptionChoice() == DeviceManagementOption.OnDownloadChoice.PromptToBuild)
            {
                // Yes builds, No skips the build, and Cancel stops the whole download through the
                // exception below.
                var dialog = new DontShowAgainDialog((library as IServiceProvider).GetService(typeof(IServiceProvider)) as IServiceProvider,
                                                  Globalization.DeviceManagement.BuildAsk,
                                                  string.Empty,
                                                  MessageBoxButtons.YesNoCancel,
                                                  DontShowAgainDialog.DefaultButton.Button1);

                // ShowDialog blocks until the user answers, so the option update and the build
                // both happen after the choice is known.
                userChoice = dialog.ShowDialog();

                // Update the option to match the user's choice only if the 'Do not show this dialog next time' check box is cheked
                if (dialog.DontShowAgainValue)
                {
                    // A remembered No or Cancel both become NeverBuild, and Cancel still throws
                    // below for this call.
                    if (userChoice == DialogResult.Yes)
                    {
                        DeviceManagementOption.Instance.SetDownloadOptionChoice(DeviceManagementOption.OnDownloadChoice.AlwaysBuild);
                    }
                    else
                    {
                        DeviceManagementOption.Instance.SetDownloadOptionChoice(DeviceManagementOption.OnDownloadChoice.NeverBuild);
                    }
                }
            }
            else if (build && DeviceManagementOption.Instance.GetDownloadOptionChoice() == DeviceManagementOption.OnDownloadChoice.AlwaysBuild)
            {
                // A build is needed and the option says to always build, so this takes the same
                // path as a Yes from the dialog.
                userChoice = DialogResult.Yes;
            }
            // userChoice starts as No and becomes Yes from the dialog, or when a build is needed
            // and the download option is set to AlwaysBuild.
            if (userChoice == DialogResult.Yes)
            {
                // Saving first makes the build see the editor contents; Build(true) waits until
                // the build finishes before the download continues.
                dte.Documents.SaveAll();
                dte.Solution.SolutionBuild.Build(true);
            }
            else if (userChoice == DialogResult.Cancel)
            {
                // No care abour which exception is being thrown. 
                // We just want to stop all the process without any further logging or messaging.
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Resource debug
        /// </summary>
        /// <param name="resource">Resource</param>
        /// <param name="resourceFullName">Resource full name</param>
        /// <param name="configFullName">Config full name</param>
        /// <param name="breakDebugSession">Break point's session</param>
        protected new void Debug(IAcfResource resource, string resourceFullName, string configFullName, Isa5BreakDebugSession breakDebugSession)
        {
            // Only the listed file, argument, security, disposal and Win32 exceptions are caught.
            // InvalidOperationException thrown inside, for invalid subscriptions or failed reads,
            // reaches the caller.
            try
            {
                IAcfSolution2 solution = (IAcfSolution2)resource.GetService(typeof(IAcfSolution));
                Isa5Library library = (Isa5Library)resource.Root;

                IIsa5Configuration config = resource.GetService(typeof(IIsa5Configuration)) as IIsa5Configuration;
                // Compared later with the debugger's online configuration name to decide whether
                // old breakpoints must be removed on restart.
                string activeConfigName = solution.GetActiveConfigurationName(resource);
                string DebuggerName = global::ZalveLia.Acf.Globalization.Debugger.Online;

                // Begin : #Multi redundancy management
                int[] ret;

                // Redundancy is switched on by writing true to the configuration's redundancy
                // item. A failed call or a nonzero per-item result (ret[0]) is only logged, and
                // setup continues.
                if (IsSupportingFailOver(config))
                {
                    if (
                        !ResultCode.SUCCEEDED(DaSession.Write(new string[] { configFullName + Enableredundancy.ToLower() },
                                                              new string[] { },
                                                              new ValueQT[]
                                                                  {
                                                                      new ValueQT(true, EnumQuality.QUALITY_NOT_SET,
                                                                                  new DateTime())
                                                                  },
                                                              out ret, null)) ||
                        ret[0] != 0)
                    {
                        logger.Error(Globalization.DeviceManagement.SetBreakpointError);
                    }
                }
                // End : #Multi redundancy management

                breakDebugSession.Breaked = false;
                // Resets the break state and hands the shared DA session to the session object
                // before any subscription is built on it.
                breakDebugSession.SingleCycle = false;
                breakDebugSession.DaSession = DaSession;

                // The binary output folder of the resource; the order file is looked for directly
                // inside it.
                string resourcePath = ((Isa5Resource)resource).GetFileSystemPath(AcfFileSystemBindingKind.Binary).FullName;
                if (!File.Exists(resourcePath + @"\DwlOrder.txt"))
                {
                    //Translate DwlOrder.txt to Downloader order file
                    string resName = Path.GetFileNameWithoutExtension(resourcePath);
                    // When the path ends in a separator the name is empty; the file then becomes
                    // "_DwlOrder.xws" in that folder and the case is logged. For a folder
                    // "...\Res1" the name is "RES1" and the file is "...\Res1\RES1_DwlOrder.xws".
                    if (string.IsNullOrEmpty(resName))
                    {
                        resName = string.Empty;
                        logger.Debug(string.Concat("Cannot find DwlOrder.txt in Resource path: ", resourcePath));
                    }
                    else
                    {
                        resName = resName.ToUpper();
                    }
                    resourcePath = Path.Combine(resourcePath, resName + "_DwlOrder.xws");
                    //We use here the application's binaries folder. That's the reason of false(we do not need to look at the DwlOrder.txt) and true, we retrieve just POU names). It is possible, that the binaries are not generated, thus the DwlOrder is empty.Also,we do not care about expanded features, because the variable order is by the name.
                    breakDebugSession.DwlOrder = GetPouPathsFromBinaries(resourcePath, false, true);
                }
                else
                {
                    // Each line of DwlOrder.txt becomes one entry of DwlOrder, kept in file order.
                    StreamReader streamReader = new StreamReader(resourcePath + @"\DwlOrder.txt");
                    breakDebugSession.DwlOrder = new ArrayList();
                    string strLine;
                    while ((strLine = streamReader.ReadLine()) != null)
                    {
                        breakDebugSession.DwlOrder.Add(strLine);
                    }
                    streamReader.Close();
                }


                // Subscription
                breakDebugSession.DaSubscription = new DaSubscription((uint)333, DaSession);
                // Each subscription gets a name prefixed with the resource full name, so several
                // resources can run debug subscriptions side by side. The name of this one is also
                // used in the connect error message below.
                breakDebugSession.DaSubscription.Name = "DEBUG " + resource.FullName;
                lock (debugSync)
                {
                    // Registering under the lock lets the data-change handler find the session
                    // from the subscription. Adding the same subscription twice would make
                    // Hashtable.Add throw ArgumentException, which the catch below only logs.
                    debugHashtable.Add(breakDebugSession.DaSubscription, breakDebugSession);
                }

                // An invalid subscription stops setup with an exception that escapes this method;
                // it has already been added to the table.
                if (breakDebugSession.DaSubscription.Valid)
                {
                    breakDebugSession.DaSubscription.DataChanged += DebugDaSubscriptionDataChanged;
                }
                else
                {
                    throw new InvalidOperationException(Globalization.DeviceManagement.InvalidSubscription);
                }

                // Resource list subscription
                breakDebugSession.ResourceListDaSubscription = new DaSubscription((uint)30.0 * 1000, DaSession);
                // The resource-list subscription, created with 30.0 * 1000 = 30000 as its first
                // argument versus 333 for the main one, groups the slower-changing running CRC,
                // date and version items.
                breakDebugSession.ResourceListDaSubscription.Name = "DEBUG RESOURCE LIST " + resource.FullName;
                lock (debugSync)
                {
                    debugHashtable.Add(breakDebugSession.ResourceListDaSubscription, breakDebugSession);
                }

                if (breakDebugSession.ResourceListDaSubscription.Valid)
                {
                    breakDebugSession.ResourceListDaSubscription.DataChanged += DebugDaSubscriptionDataChanged;
                }
                else
                {
                    throw new InvalidOperationException(Globalization.DeviceManagement.InvalidSubscription);
                }

                //
                // This is the first resource, then we use also the targetlive
                //
                if (config != null && config.Resources[0] == resource)
                {
                    // Subscription for targlet live
                    breakDebugSession.IsTargetAliveDaSubscription = new DaSubscription(1000, DaSession);
                    // Only the first resource of a configuration creates the target-alive
                    // subscription, so the configuration-level alive item is watched once per
                    // configuration rather than once per resource.
                    breakDebugSession.IsTargetAliveDaSubscription.Name = "DEBUG IS TARGET ALIVE " + resource.FullName;
                    lock (debugSync)
                    {
                        debugHashtable.Add(breakDebugSession.IsTargetAliveDaSubscription, breakDebugSession);
                    }

                    if (breakDebugSession.IsTargetAliveDaSubscription.Valid)
                    {
                        breakDebugSession.IsTargetAliveDaSubscription.DataChanged += DebugDaSubscriptionDataChanged;
                    }
                    else
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.InvalidSubscription);
                    }

                    // The alive item is addressed by the configuration path, not the resource
                    // path, unlike most items below.
                    breakDebugSession.IsTargetAlive = new DaItem(configFullName + Targetalive.ToLower(),
                                                                 breakDebugSession.IsTargetAliveDaSubscription);
                }

                // Items
                breakDebugSession.CycleTime = new DaItem(resourceFullName + Cycletime.ToLower(),
                                                         breakDebugSession.DaSubscription);
                // These items sit on the main subscription and carry the resource runtime state
                // (mode, cycle count, step, POU and instance) plus the compiled identity used for
                // comparison.
                breakDebugSession.ResMode = new DaItem(resourceFullName + SysvaResmode.ToLower(),
                                                       breakDebugSession.DaSubscription);
                breakDebugSession.CycleCNT = new DaItem(resourceFullName + SysvaCyclecnt.ToLower(),
                                                        breakDebugSession.DaSubscription);
                breakDebugSession.StepID = new DaItem(resourceFullName + Stepid.ToLower(), breakDebugSession.DaSubscription);
                breakDebugSession.PouNum = new DaItem(resourceFullName + Pounum.ToLower(), breakDebugSession.DaSubscription);
                breakDebugSession.VaFbInst = new DaItem(resourceFullName + Vafbinst.ToLower(),
                                                        breakDebugSession.DaSubscription);
                breakDebugSession.CompilationCRC = new DaItem(resourceFullName + Compilationcrc.ToLower(),
                                                              breakDebugSession.DaSubscription);
                breakDebugSession.CompilationDate = new DaItem(resourceFullName + Compilationdate.ToLower(),
                                                               breakDebugSession.DaSubscription);
                breakDebugSession.CompilationVersion = new DaItem(resourceFullName + Compilationversion.ToLower(),
                                                                  breakDebugSession.DaSubscription);

                // The active resource list is a configuration-level item, while the running
                // identity items are per resource; all go on the 30000 subscription.
                breakDebugSession.GetActiveResourceList = new DaItem(configFullName + Getactiveresourcelist.ToLower(),
                                                                     breakDebugSession.ResourceListDaSubscription);
                breakDebugSession.RunningCRC = new DaItem(resourceFullName + Runningcrc.ToLower(),
                                                          breakDebugSession.ResourceListDaSubscription);
                breakDebugSession.RunningDate = new DaItem(resourceFullName + Runningdate.ToLower(),
                                                           breakDebugSession.ResourceListDaSubscription);
                breakDebugSession.RunningVersion = new DaItem(resourceFullName + Runningversion.ToLower(),
                                                              breakDebugSession.ResourceListDaSubscription);

                // A single synchronous read of the stored resource list. A successful read with
                // null data leaves GetStoredResourceList unchanged, while a failed call aborts
                // setup.
                string[] results = new string[1];
                ValueQT[] values;
                if (
                    ResultCode.SUCCEEDED(
                        DaSession.Read(0, new string[] { configFullName + Getstoredresourcelist.ToLower() }, results, out values, out ret, null)))
                {
                    if (values[0].Data != null)
                        breakDebugSession.GetStoredResourceList = values[0].Data.ToString();
                }
                else
                {
                    throw new InvalidOperationException(Globalization.DeviceManagement.GetStoredResourceListFailed);
                }

                // The manager enters DEBUG before the subscriptions are connected, so data-change
                // callbacks arriving during Connect already see the debug state.
                OnlineSessionManagerState = EnumOnlineSessionManagerState.DEBUG;

                // Connect
                string name = breakDebugSession.DaSubscription.Name;
                // Both the main and resource-list subscriptions must connect; the target-alive one
                // is connected afterwards and its result is not checked.
                if (ResultCode.SUCCEEDED(breakDebugSession.DaSubscription.Connect(true, true, null)) &&
                    ResultCode.SUCCEEDED(breakDebugSession.ResourceListDaSubscription.Connect(true, true, null)))
                {
                    if (config != null && config.Resources[0] == resource)
                        breakDebugSession.IsTargetAliveDaSubscription.Connect(true, true, null);

                    // For restart purpose
                    if (activeConfigName.Equals(DebuggerName))
                    {
                        // On a restart under the online debugger configuration, the breakpoints
                        // still set on the target for this resource are removed first so the loop
                        // below does not add them twice.
                        RemoveAllBreakpoints(resource);
                    }

                    // Every breakpoint whose parent is this resource is added again, and its
                    // running flag is set from AddBreakpoint's result.
                    foreach (Isa5Breakpoint breakpoint in library.BreakpointManager)
                    {
                        if (breakpoint.Parent == resource)
                        {
                            breakpoint.SetRunning(AddBreakpoint(breakpoint));
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException(Globalization.DeviceManagement.SubscriptionConnectError + name);
                }

                // Log of the resource caps file type
                _isResCapsNewArrayAndFbSynced = IsResCapsNewArrayAndFbSynced(resource);
                // Status turns Active only after connection and breakpoint setup, just before
                // completion is signalled to the session's waiters.
                Status = AcfOnlineStatus.Active;
                // Successful connection
                breakDebugSession.NotifyCompleted(null, false, null);
            }
            catch (ArgumentNullException ae)
            {
                // ArgumentNullException is caught before ArgumentException because it derives from
                // it; both only log, and the session is then left without the completion
                // notification.
                Log(ae);
            }
            catch (ArgumentException ae)
            {
                Log(ae);
            }
            catch (FileNotFoundException ae)
            {
                // A missing file is rethrown as InvalidOperationException so the caller sees it
                // like the other setup failures. It sits before the IOException catch because
                // FileNotFoundException derives from IOException.
                throw new InvalidOperationException(ae.Message, ae);
            }
            catch (DirectoryNotFoundException ae)
            {
                // DirectoryNotFoundException also derives from IOException and must precede it;
                // unlike a missing file it is only logged.
                Log(ae);
            }
            catch (IOException ae)
            {
                Log(ae);
            }
            catch (SecurityException ae)
            {
                Log(ae);
            }
            catch (ObjectDisposedException ae)
            {
                Log(ae);
            }
            catch (Win32Exception ae)
            {
                Log(ae);
            }
        }

        /// <summary>
        ///  Indicates whether this configuration supports failover
        /// </summary>
        /// <param name="conf"> Configuration parameters </param>
        /// <returns> True if it supports failover, false otherwise </returns>
        private static bool IsSupportingFailOver(IIsa5Configuration conf)
        {
            // Failover needs both the configuration flag and at least one connection whose
            // EnableFailover parameter, matched case-insensitively, is true.
            if (conf != null && conf.Failover.IsSupportingFailover)
            {
                foreach (Isa5Connection connection in conf.Connections)
                {
                    // Get the connection parameter named "EnableFailover"
                    IIsa5ConnectionConnectParameter c = connection.ConnectionParameters
                            .Where(x => ((IAcfNamedPart)x.ConnectionParameter)
                            .Name.Equals("EnableFailover", StringComparison.CurrentCultureIgnoreCase))
                            .FirstOrDefault();

                    // bool.Parse accepts only "true" or "false" in any case; any other text throws
                    // FormatException, which is not caught here.
                    if (c != null && bool.Parse(c.Value.ToString()))
                    {
                        return true;
                    }
                }
            }
            // Reached for a null configuration, a configuration without failover support, or when
            // no connection enables it.
            return false;
        }
    }
}
