/*
 * Wraps a controller state change object and exposes its values as event data. Every property
 * reads the wrapped object when it is asked, not at construction. When the constructor got null,
 * each property falls back to a default: enum properties give the enum value 0 and Boolean
 * properties give false.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    public class ControllerStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Keeps only the reference; null is accepted and makes every property return its default.
        /// </summary>
        public ControllerStateChangedEventArgs(IControllerStateChange controllStateChange)
        {
            this.controllerStateChange = controllStateChange;
        }
        public UserAction CurrentUserAction
        {
            // A literal 0 converts to any enum type, so this returns the UserAction member with
            // value 0, or the unnamed value 0 if no member has it.
            get { return ((this.controllerStateChange != null) ? (this.controllerStateChange.CurrentUserAction) : 0); }
        }
        public ControllerMode CurrentControllerMode
        {
            get { return ((this.controllerStateChange != null) ? (this.controllerStateChange.CurrentControllerMode) : 0); }
        }
        public OperatingState CurrentOperatingState
        {
            get { return ((this.controllerStateChange != null) ? (this.controllerStateChange.CurrentOperatingState) : 0); }
        }
        public MechSwitchPosition CurrentMechSWPosition
        {
            get { return ((this.controllerStateChange != null) ? (this.controllerStateChange.CurrentMechSWPosition) : 0); }
        }
        public Boolean IsMajorErrorHalted
        {
            // The && short-circuits, so a null wrapped object yields false without being touched.
            get { return ((this.controllerStateChange != null) && this.controllerStateChange.IsMajorErrorHalted); }
        }
        public Boolean IsPasswordProtected
        {
            get { return ((this.controllerStateChange != null) && this.controllerStateChange.IsPasswordProtected); }
        }
        public Boolean IsRemote
        {
            get { return ((this.controllerStateChange != null) && (this.controllerStateChange.IsRemote)); }
        }
        public ConfigSolutionsTarget CurrentConfigSolutionTarget
        {
            get { return ((this.controllerStateChange != null) ? (this.controllerStateChange.CurrentConfigSolutionTarget) : 0); }
        }
        public Boolean IsOperational
        {
            get { return ((this.controllerStateChange != null) && this.controllerStateChange.IsOperational); }
        }
        public Boolean IsResourceStarted
        {
            get { return ((this.controllerStateChange != null) && this.controllerStateChange.IsResourceStarted); }
        }
        private IControllerStateChange controllerStateChange;
    }
}
