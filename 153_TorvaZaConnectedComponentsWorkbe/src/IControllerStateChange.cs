namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Denotes a notification interface for the state of a controller. This states contain
    /// the status of the physical controller, and the user actions that may had taken place. 
    /// </summary>
    public interface IControllerStateChange
    {
        /// <summary>
        /// Gets the Controller State change hint
        /// </summary>
        ControllerStateChangeHint Hint
        {
            // Hint tells subscribers which part of the state changed, so they do not have to
            // compare every property.
            get;
        }

        /// <summary>
        /// Gets the current user action (Upload, Download...)
        /// </summary>
        UserAction CurrentUserAction
        {
            // This is UserAction.Idle when no download, upload, build, debug or online change is
            // in progress.
            get;
        }

        /// <summary>
        /// Gets the current controller mode
        /// </summary>
        ControllerMode CurrentControllerMode
        {
            get;
        }

        /// <summary>
        /// Gets the current operating state
        /// </summary>
        OperatingState CurrentOperatingState
        {
            get;
        }

        /// <summary>
        /// Gets the current position of the mechanical switch
        /// </summary>
        MechSwitchPosition CurrentMechSWPosition
        {
            // Program and Run are hard positions on the mechanical switch; Remote lets software
            // mode changes through SoftModeChange take effect.
            get;
        }

        /// <summary>
        /// Gets the Major Error halted bit
        /// </summary>
        bool IsMajorErrorHalted
        {
            // While this is set, the controller stays faulted until the major error is cleared,
            // for example with IDeviceInfo.ClearMajorError.
            get;
        }

        /// <summary>
        /// Gets the Password Protection status of the controller
        /// </summary>
        bool IsPasswordProtected
        {
            get;
        }

        /// <summary>
        /// Gets the remote modification update status (Enable or disable)
        /// </summary>
        bool IsRemote
        {
            get;
        }

        /// <summary>
        /// Gets current selected Config Solution Target (Embedded Port or EIP)
        /// </summary>
        ConfigSolutionsTarget CurrentConfigSolutionTarget
        {
            // This tells whether the configuration targets the embedded port or EtherNet/IP.
            get;
        }

        /// <summary>
        /// Gets current IO Operational Status
        /// </summary>
        bool IsOperational
        {
            get;
        }

        /// <summary>
        /// Gets the resource start state.
        /// </summary>
        bool IsResourceStarted
        {
            get;
        }
    }
}
