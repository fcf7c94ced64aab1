using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces
{
    /// <summary>
    /// Provides an interface that allows the Parameters class communicate with the DeviceViewModel to handle status update and module input messages
    /// </summary>
    public interface IParametersHelper
    {
        /// <summary>
        /// Passes an IHmiModule input descriptor to the Device to determine if any modules need to be added, removed, changed, etc.
        /// </summary>
        /// <param name="input"></param>
        void FireInputNeeded(BasicMessage input);

        /// <summary>
        /// event that gets called when new modules need to be added, updated, or removed
        /// </summary>
        event EventHandler<EventArgs<BasicMessage>> InputNeeded;
    }
}
