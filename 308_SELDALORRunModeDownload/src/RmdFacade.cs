/*
 * Exposes the run-mode download feature as static calls. Most of them forward directly to
 * RmdUtilities, the event manager, the task factory or the RmdOperationMonitor singleton. A few
 * add logic of their own: a null device argument falls back to the current device, and the exit
 * methods check the mode through a new RmdStatusQuerier before building a
 * StateMachine.RmcStateMgr. RefreshUntestUncommittedChangesCache stores change flags in the shared
 * monitor, and RmdStatusQuerier later reads those flags to decide whether test logic is available.
 */
using ZalveLia.Acf.Control;
using SELDALOR.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.RunModeDownload.VariableMarker;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using ZalveLia.JALRITO.ClientBase.Rmdd;
using SELDALOR.CCWShellUtilities;
using ZalveLia.ObviFen.Internal.Control;
using SELDALOR.CCWCommsExceptions;
using System.Collections.Concurrent;
using EnvDTE;

namespace SELDALOR.RunModeDownload
{
    /// <summary>
    /// Internal utilties for Platform Use Only
    /// </summary>
    public static class RmdFacade
    {
        public static bool Subscribe<A>(RmdEventTypes eventType, EventHandler<A> eventHandler) where A : EventArgs
        {
            return RmdUtilities.GetRmdEventManager().Subscribe(eventType, eventHandler);
        }

        public static bool Unsubscribe<A>(RmdEventTypes eventType, EventHandler<A> eventHandler) where A : EventArgs
        {
            return RmdUtilities.GetRmdEventManager().Unsubscribe(eventType, eventHandler);
        }

        /// <summary>
        /// Returns null for a TaskTypes value the factory has no branch for. Otherwise it returns a
        /// new decorated task.
        /// </summary>
        public static IRmdExecutableTask GetExecutableTask(TaskTypes type)
        {
            return RmdExecutableTaskFactory.GetExecutableTask(type);
        }

        /// <summary>
        /// Each call returns a new querier that reads the device info once, when it is constructed.
        /// The mode and monitor state come from singletons, so every querier reports the same
        /// values for those.
        /// </summary>
        public static IRmdStatusQuerier GetRmdStatusQuerier()
        {
            return new RmdStatusQuerier();
        }


        public static void UpdateRmdModeButtonStatus(IDeviceInfo deviceInstance)
        {
            // A null argument means the current device from RmdUtilities.GetDeviceInfo.
            var device = deviceInstance ?? RmdUtilities.GetDeviceInfo();

            RmdUtilities.UpdateRmdModeButtonStatus(device);
        }

        public static void UpdateRmdModeButtonByEdition()
        {
            RmdUtilities.UpdateRmdModeButtonByEdition();
        }

        /// <summary>
        /// check whether needing to rebuild project before entering RMD
        /// </summary>
        public static bool IsRebuildNeededZalveLia()
        {
            return RmdUtilities.IsRebuildNeededZalveLia();
        }


        public static IEnumerable<IVariableConsumer> GetVariableConsumers()
        {
            return RmdUtilities.GetVariableConsumers();
        }
        
        public static void MarkGlobalVariable()
        {
            RmdUtilities.MarkGlobalVariable();
        }

        /// <summary>
        /// The two flags act independently. cipSymbolic marks global variables, and m800Cfg updates
        /// the restrict state. With both true, marking runs first. With both false, nothing
        /// happens.
        /// </summary>
        public static void UpdateVariableRmdRestrictState(bool m800Cfg, bool cipSymbolic)
        {
            if (cipSymbolic)
            {
                MarkGlobalVariable();
            }

            if (m800Cfg)
            {
                RmdUtilities.UpdateVariableRmdRestrictState();
            }
        }

        public static void InitializeVariableReferenceCount()
        {
            RmdUtilities.InitializeVariableReferenceCount();
        }

        public static bool IsInterruptPou(IAcfPou acfPou)
        {
            return RmdUtilities.IsInterruptPou(acfPou);
        }

        public static bool DoesAnyVariableMatched(IEnumerable<IAcfVariable> vars, Func<IAcfVariable, bool> predicate)
        {
            return RmdUtilities.DoesAnyVariableMatched(vars, predicate);
        }

        public static void VariablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RmdUtilities.VariablePropertyChanged(sender, e);
        }

        public static void UnmarkLocalVariableInCurrentProject()
        {
            RmdUtilities.UnmarkLocalVariableInCurrentProject();
        }

        public static bool IsRmdFeatureExistingInDevice(IDeviceInfo deviceInstance)
        {
            // This uses the same null fallback as UpdateRmdModeButtonStatus.
            var device = deviceInstance ?? RmdUtilities.GetDeviceInfo();

            return RmdUtilities.IsRmdFeatureExistingInDevice(device);
        }

        public static bool IsDeveloperEdition()
        {
            return RmdUtilities.IsDeveloperEdition;
        }

        public static ICcwRmddOperations GetCcwRmddOperations()
        {
            return RmdUtilities.GetCcwRmddOperations();
        }

        public static IAcfResource GetAcfResource()
        {
            return Micro800Utility.GetMicro800Resource();
        }

        /// <summary>
        /// Clears only the enter-RMC upload/download flag. The accept/cancel flag and the change
        /// flags keep their values.
        /// </summary>
        public static void ResetIsExecuteDownlodingByEnterRmc()
        {
            RmdOperationMonitor.Instance.ResetIsExecuteUploadDownlodByEnterRmc();
        }

        public static RmcPendingChangesType HaveRmcPendingChanges(IMicro800ConnectedController connectedController,
            IIsa5ResourceImageInfo previousImageInfo,
            IIsa5ResourceImageInfo compiledImageInfo,
            IIsa5ResourceImageInfo runningImageInfo)
        {
            return RmdUtilities.HaveRmcPendingChanges(connectedController, previousImageInfo, compiledImageInfo, runningImageInfo);
        }


        public static void EnterTestModeForUncommittedChanges()
        {
            RmdUtilities.EnterTestModeForUncommittedChanges();
        }

        public static void ExitRmcTestMode()
        {
            var statusQuerier = new RmdStatusQuerier();
            // Proceeds only in InTestEdit. IsInRmd is also true in that mode, so the test-logic
            // check alone decides.
            if ((!statusQuerier.IsInRmd()) || (!statusQuerier.IsInTestLogic()))
            {
                return;
            }
            var rmcStateMgr = new StateMachine.RmcStateMgr();
            rmcStateMgr.QuitTestLogic();
        }

        /// <summary>
        /// Does nothing when the mode is None. Otherwise detectPendingChanges and stopDebug are
        /// passed unchanged to QuitRmc.
        /// </summary>
        public static void ExitRmcMode(bool detectPendingChanges, bool stopDebug)
        {
            var statusQuerier = new RmdStatusQuerier();
            if (!statusQuerier.IsInRmd())
            {
                return;
            }
            var rmcStateMgr = new StateMachine.RmcStateMgr();
            rmcStateMgr.QuitRmc(detectPendingChanges, stopDebug);
        }

        /// <param name="action"> switch, download</param>
        public static string BuildPendingChangeMessage(string action,
            IMicro800ConnectedController connectedController,
            IIsa5ResourceImageInfo previousImageInfo,
            IIsa5ResourceImageInfo compiledImageInfo,
            IIsa5ResourceImageInfo runningImageInfo)
        {
            return RmdUtilities.BuildPendingChangeMessage(action, connectedController, previousImageInfo,
                compiledImageInfo, runningImageInfo);
        }

        public static bool IsInRmc()
        {
            // This is true in both InRmd and InTestEdit.
            var rmdStatusQuerier = new RmdStatusQuerier();
            return rmdStatusQuerier.IsInRmd();
        }


        public static void RefreshUntestUncommittedChangesCache(IMicro800ConnectedController connectedController,
            IIsa5ResourceImageInfo previousImageInfo,
            IIsa5ResourceImageInfo compiledImageInfo,
            IIsa5ResourceImageInfo runningImageInfo)
        {
            if (IsInRmc())
            {
                // The results go into the monitor singleton, which
                // RmdStatusQuerier.IsTestLogicAvailable reads.
                RmdOperationMonitor.Instance.HasUntestChangesInRmc = RmdUtilities.HaveUntestedChanges(previousImageInfo, compiledImageInfo, runningImageInfo) == true;
                RmdOperationMonitor.Instance.HasUncommittedChangesInRmc = RmdUtilities.HaveUncommittedChanges(connectedController) == true;
            }
            else
            {
                // Outside RMC both flags are forced to false, so no change state carries over
                // after leaving.
                RmdOperationMonitor.Instance.HasUncommittedChangesInRmc = false;
                RmdOperationMonitor.Instance.HasUntestChangesInRmc = false;
            }
        }
    }
}
