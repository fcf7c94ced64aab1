using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.Logger;
using SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference;
using System.Collections.Generic;
using System.IO;

namespace SELDALOR.SimulatorManager.Vsx
{
    /// <summary>
    /// This interface is used to do some utilities for simulator manager.
    /// </summary>
    public interface ISimulatorManagerUtilities
    {
        #region Data Member Definitions

        /// <summary>
        /// Gets the Process ID of CCW Environment.
        /// </summary>
        int CcwShellProcessID { get; }

        /// <summary>
        /// Gets the EditorMode, Standard Mode or Developer Mode of CCW Environment.
        /// </summary>
        string CcwEditorMode { get; }

        /// <summary>
        /// Gets CCW's Production Version.
        /// </summary>
        string CcwProductVersion { get; }

        #endregion

        #region Method Definitions

        /// <summary>
        /// Get Simulator's Install Path from the Registry.
        /// </summary>
        string GetSimulatorInstallPath();

        /// <summary>
        /// Determine if Simulator is Installed.
        /// </summary>
        bool IsSimulatorInstalled();

        /// <summary>
        /// Get the CCW Process's ID which has been encrypted.
        /// </summary>
        string GetProcessIDHashCode();

        /// <summary>
        /// Get the Simulator Time Code of the currently selected controller hardware 
        /// in the active CCW Solution.
        /// </summary>
        string GetSimulatorTimerCode();

        /// <summary>
        /// Create a CommandsManagerClient to invoke the commands in the Simulator Process.
        /// </summary>
        ICommandsManager GetCommandsManagerClient();

        /// <summary>
        /// Encrypt an express to an encrypted string.
        /// </summary>
        string Encrypt(string express);

        /// <summary>
        /// Determine whether the simulator project in the current active CCW Solution has 
        /// been created or cloned.
        /// </summary>
        bool IsSimulatorProjectCreated();

        /// <summary>
        /// Determine whether the modules in the simulator project is consecutive.
        /// </summary>
        bool ValidateExpansionMduleContinuity();

        /// <summary>
        /// Gets the module info of the simulator project in the current active CCW Solutioin.
        /// </summary>
        List<ModuleInfo> GetCurrentProjectIOModuleList();

        #endregion
    }

}
