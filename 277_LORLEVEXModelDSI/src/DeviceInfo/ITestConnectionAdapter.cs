namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using Utilities;
    
    /// <summary>
    /// Defines an object responsible for executing the required steps needed to
    /// see if the module can still communicate to the device.
    /// </summary>
    public interface ITestConnectionAdapter
    {
        /// <summary>
        /// <para>
        /// Executes the sequence of steps required to test comms with the device.
        /// </para>
        /// <para>
        /// A no error result is expected to indicate the test is successful.
        /// </para>
        /// <para>
        /// The result can contain the information about the cause.
        /// </para>
        /// </summary>
        /// <returns>
        /// A result object that contains the status of the test result.
        /// </returns>
        Result SendTest();
    }
}
