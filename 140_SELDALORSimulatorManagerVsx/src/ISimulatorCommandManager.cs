/*
 * Declares what a simulator command manager offers: launching, exiting, powering on, syncing
 * modules and bringing the simulator to the front, plus events and read-only launch, fault and
 * power state. It is IDisposable, so its owner must dispose it.
 */
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference;
using System;

namespace SELDALOR.SimulatorManager.Vsx
{
    public interface ISimulatorCommandManager : IDisposable
    {
        #region Data Member Definitions

        event EventHandler SimulatorHasFaultEvent;
        event EventHandler SimulatorProcessExitedEvent;
        event EventHandler SimulatorPowerStatusChangedEvent;

        bool IsSimulatorLaunch { get; }
        bool SimulatorHasFault { get; }
        /// <summary>
        /// Typed by the service reference enum, so besides PowerOn and PowerOff the value may also
        /// be Exception or Unknown.
        /// </summary>
        PowerStatus SimulatorPowerStatus { get; }

        #endregion

        #region Method Definitions
        bool IsLaunchButtonEnable();
        bool IsSyncModulesButtonEnable();
        void LaunchSimulatorProcess();
        void ExitSimulatorProcess();
        void SimulatorPowerOnAction();
        void SimulatorModuleSyncAction();
        void SetSimulatorToFront();
        #endregion
    }
}
