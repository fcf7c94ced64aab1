namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces
{
    using System;

    using LORLEVEX.Utilities;

    /// <summary>
    /// Must be implemented by the class that will own the parameter.
    /// </summary>
    public interface IDeviceInput
    {
        /// <summary>
        /// Fired when the parameter needs input.
        /// For example, when facing an error the parameter lets the Host application know that it needs some input to resolve the error.
        /// </summary>
        event EventHandler<EventArgs<BasicMessage>> InputNeeded;

        /// <summary>
        /// The parameter calls this method when it needs input.
        /// </summary>
        /// <param name="input">
        /// Contains information about the input needed from the parameter owner.
        /// </param>
        void FireInputNeeded(BasicMessage input);
    }
}
