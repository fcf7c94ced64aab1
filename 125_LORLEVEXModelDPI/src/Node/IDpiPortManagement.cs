using System;
using System.Collections.Generic;

using System.Threading.Tasks;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{

	/// <summary>
	/// Represents the object that allows to configure how the ports are arranged in the DPI device.
	/// </summary>
	public interface IDpiPortManagement : IStdDrivePortManagement
	{
		/// <summary>
		/// Gets the manager of DPI Nodes.
		/// </summary>
		IDpiNode Manager { get; }

		/// <summary>
		/// Gets the possible port replacements for a given port.
		/// </summary>
		/// <param name="port">Port number to query.</param>
		/// <returns>List of all available port replacements.</returns>
		Task<List<AddPortData>> GetPortReplacements(int port);

		/// <summary>
		/// Gets the possible port replacements for a given port.
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="port">Port number to query.</param>
		/// <returns>List of all available port replacements.</returns>
		List<AddPortData> GetPortReplacements(TaskToken token, int port);

		/// <summary>
		/// Gets the list of all currently required and prohibited ports.
		/// </summary>
		/// <returns>The list of all currently required and blocked ports or an error</returns>
		Response<List<byte>> GetRequiredPorts();

		/// <summary>
		/// Sets the exact data port management arrangement, using temporary full port arrangement.
		/// </summary>
		/// <remarks>Intended for use in the dpi_uploadreceive function.</remarks>
		/// <param name="exactData">The exact data of the port management arrangement.
		/// This is used to identify whether the type instance should be considered or not for upload.</param>
		/// <param name="initializeToken">Task Token with which the data was initialized</param>
		/// <param name="updater">The updated data set that updates the changed data.</param>
		/// <returns>
		/// <value>True</value> if any internal data was changed.
		/// <value>False</value> otherwise.
		/// </returns>
		bool SetData(Datum<DpiExactArrangement> exactData, TaskToken initializeToken, UpdatedDataSet updater);

		/// <summary>
		/// Gets the list of all known type and instances that can be installed in a particular port.
		/// </summary>
		/// <param name="port">Port number to query.</param>
		/// <returns>List of all available port type replacements.</returns>
		Task<List<TypePortData>> GetPortTypes(byte port);

		/// <summary>
		/// Gets the list of all known type and instances that can be installed in a particular port.
		/// </summary>
		/// <remarks>Intended to be used in the thread of the node notification task which executes across all
		/// of the nodes.</remarks>
		/// <param name="token">The task token.</param>
		/// <param name="port">Port number to query.</param>
		/// <returns>List of all available port type replacements.</returns>
		List<TypePortData> GetPortTypes(TaskToken token, byte port);

		/// <summary>
		/// Gets the port extra writes for a particular port arrangement.
		/// </summary>
		/// <param name="updatedArrangement">Updated arrangement to check for extra updates..</param>
		/// <returns>Extra writes to be written into the ports.</returns>
		List<Tuple<IDpiParameterInternalValue, byte>> GetPortChangeDynamicPortParameterWrites(FullPortArrangement updatedArrangement);

		/// <summary>
		/// Disables setting of data during the set of the Port Arrangement
		/// <remarks>If multiple calls are issued to this method and Disposed of, Setting data will be enabled when
		/// all IDisposables are disposed of.  It is undefined in a multi-threaded environment.</remarks>
		/// </summary>
		/// <returns>Disposable object for undoing the data disablement.</returns>
		IDisposable DisableSetData();
	}

	/// <summary>
	/// Flags for specifying port locked bit-fields.
	/// </summary>
	internal enum DpiPortLocked
	{
		/// <summary>
		/// Port is unlocked.
		/// </summary>
		Unlocked,

		/// <summary>
		/// Port has been adjusted once, already.
		/// </summary>
		AdjustedOnce,

		/// <summary>
		/// When designating primary module, this is port 1.
		/// </summary>
		PrimaryAdjustment,

		/// <summary>
		/// This is the host port (port 0).
		/// </summary>
		HostPort,

		/// <summary>
		/// This port is physically locked and may not be moved.
		/// </summary>
		PhysicallyBlocked,

		/// <summary>
		/// This port is required and cannot be removed.
		/// </summary>
		Required
	}
}
