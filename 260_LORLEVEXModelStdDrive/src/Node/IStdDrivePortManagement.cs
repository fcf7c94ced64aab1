namespace LORLEVEX.Model.StdDrive.Node
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Core;
    using Utilities;

    /// <summary>
    /// Provides the ability to manage modules in a hardware stack.
    /// </summary>
    /// <seealso cref="LORLEVEX.Model.Core.IWritableData{LORLEVEX.Model.StdDrive.Node.FullPortArrangement}" />
    /// <seealso cref="LORLEVEX.Model.Core.IValidateData{LORLEVEX.Model.StdDrive.Node.FullPortArrangement}" />
    public interface IStdDrivePortManagement : IWritableData<FullPortArrangement>, IValidateData<FullPortArrangement>
    {
        /// <summary>
        /// Determines if a module is deletable and returns a collapsed arrangement if it is
        /// </summary>
        /// <param name="port">The port to determine deletability</param>
        /// <returns>The new arrangement, null if the port cannot be removed</returns>
        FullPortArrangement TryGetDelete(byte port);

        /// <summary>
        /// Generates a list of modules able and ready to be added in the hardware stack
        /// </summary>
        /// <returns>The list of peripherals, null if the stack is full</returns>
        Task<List<AddPortData>> GetNewPeripherals();

        /// <summary>
        /// Get the moves for the module in the given port.
        /// </summary>
        /// <param name="port">port of the module.</param>
        /// <returns>The list of ports that the module can be moved to.</returns>
        Task<List<MovePortData>> GetPortMoves(byte port);

        /// <summary>
        /// Gets the versions for a module already in an existing hardware stack.
        /// </summary>
        /// <param name="port">The port to check for valid versions, must be 1-based (0 is usually the adapter)</param>
        /// <returns>The list of versions, null if the device is not present at the specified port.</returns>
        Task<List<VersionPortData>> GetPortVersions(byte port);
        
        /// <summary>
        /// Gets the versions for a module already in an existing hardware stack.
        /// </summary>
        /// <param name="token">Cancelation token</param>
        /// <param name="port">The port to check for valid versions, must be 1-based (0 is usually the adapter)</param>
        /// <returns>The list of versions, null if the device is not present at the specified port.</returns>
        List<VersionPortData> GetPortVersions(TaskToken token, byte port);

        /// <summary>
        /// Gets the module's valid configurations for the current version.
        /// </summary>
        /// <param name="port">The port number of the connected module to check configurations.</param>
        /// <returns>The list of valid alternate configurations for the current module</returns>
        Task<List<ConfigPortData>> GetPortConfigForVersion(byte port);

        /// <summary>
        /// Gets the module's valid configurations for the current version.
        /// </summary>
        /// <param name="token">Cancelation token</param>
        /// <param name="port">The port number of the connected module to check configurations.</param>
        /// <returns>The list of valid alternate configurations for the current module</returns>
        List<ConfigPortData> GetPortConfigForVersion(TaskToken token, byte port);

        /// <summary>
        /// Gets the arrangement of a given module swapped for a supplied module (replace operation)
        /// </summary>
        /// <param name="port">The port of the module that wishes to be replaced.</param>
        /// <param name="replacement">The RAID of the module to replace with.</param>
        /// <returns>The new arrangement as a response, error code with reason if there is one.</returns>
        Response<FullPortArrangement> GetPortReplacement(byte port, DraroVioId replacement);

        /// <summary>
        /// Get new peripheral instance to attempt adding to the current arrangement.
        /// </summary>
        /// <param name="periphId">Identifies the device being attempted to connect.</param>
        /// <param name="exactIdMatch">Whether the returned peripheral from this is not allowed to be an alternative
        /// configuration to the incoming ID</param>
        /// <returns>The device's definition, that does not have comparison attributes enabled, that was also tried for a connection.
        /// </returns>
        Response<AddPortData> GetNewPeripheral(DraroVioId periphId, bool exactIdMatch);

        /// <summary>
        /// Assigns an arrangement, without actually running the validation code on it (the arrangement is assumed to be valid).
        /// </summary>
        /// <param name="data">The value to set, must be a FullPortArrangement</param>
        /// <param name="initializeToken">cancellation token, unused</param>
        /// <param name="updater">list to store the data changed during this operation</param>
        /// <returns>Indicator as to whether the change was successful.</returns>
        bool SetData(Datum data, TaskToken initializeToken, UpdatedDataSet updater);

        /// <summary>
        /// Attempts to change the connected module of the device.
        /// </summary>
        /// <param name="requestedChange">Change, Add or Replace</param>
        /// <param name="connectedModuleDriveId">The peripheral being attempted for a change.</param>
        /// <returns>Returns whether the request was a success or not.</returns>
        Result ChangeConnectedComm(DraroVioId connectedModuleDriveId, ConnectedCommChange requestedChange);

        /// <summary>
        /// Determines whether the connected module is replaceable with just one port running.
        /// </summary>
        /// <param name="connectedModuleDriveId">The peripheral being attempted for a change.</param>
        /// <returns>Returns whether the replace request can work with one sercos port in the adapter running.</returns>
        Result IsReplaceConnectedCommAvailable(DraroVioId connectedModuleDriveId);
    }
}
