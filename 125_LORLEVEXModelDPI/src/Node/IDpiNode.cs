using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.DPI.Node
{
	using LORLEVEX.Utilities;

	/// <summary>
	/// Represents a DPI device.
	/// </summary>
	[Guid("7D1A9516-8E15-4D56-A16F-82C8815060D1")]
	public interface IDpiNode : IStdDriveNode, IModuleNode, IDisposable
	{
		/// <summary>
		/// Gets the object for uploading the node.
		/// </summary>
		IDpiUploadNode UploadNode { get; }

		/// <summary>
		/// Gets the object for downloading the node.
		/// </summary>
		IDpiDownloadNode DownloadNode { get; }

		/// <summary>
		/// Gets the object for ignoring offline communication.
		/// </summary>
		IIgnoreOfflineComm IgnoreOfflineComm { get; }

		/// <summary>
		/// Gets the port management object for the node.
		/// </summary>
		IDpiPortManagement PortManagement { get; }

		/// <summary>
		/// Gets the Port 1 module description.
		/// </summary>
		IDpiModule PrimaryModule { get; }

		/// <summary>
		/// Gets the connected module.
		/// </summary>
		/// <remarks>This object may trigger communication.</remarks>
		IDpiModule ConnectedModule { get; }

		/// <summary>
		/// Gets the dictionary of all the ports including the internal ones.
		/// </summary>
		IReadOnlyDictionary<byte, IDpiPort> Ports { get; }

		/// <summary>
		/// Gets the port object that has the name type description for the module
		/// whose description is given, return null if module not found
		/// </summary>
		/// <param name="port">Gives the module description. If it is null; port 1 is returned.</param>
		/// <param name="isReal">True if this is a real port and not a virtual port.</param>
		/// <returns>Port Object with the name and type description.</returns>
		IDpiPort GetPort(IModule port, out bool isReal);

		/// <summary>
		/// Gets the port object that has the name type description for the module
		/// whose description is given, return null if module not found
		/// </summary>
		/// <param name="port">Gives the module description. If it is null; port 1 is returned.</param>
		/// <returns>Port Object with the name and type description.</returns>
		IDpiPort GetPort(byte? port);

		/// <summary>
		/// Gets the status feedback object.
		/// </summary>
		IDpiStatusFeedbackValue StatusFeedback { get; }

		/// <summary>
		/// Gets the object for setting the command reference.
		/// </summary>
		IDpiCommandReferenceValue CommandReference { get; }

		/// <summary>
		/// Compares the ports of one node with another.
		/// </summary>
		/// <param name="otherNode">The other node to compare to.</param>
		/// <returns>A sorted list of port differences combining both nodes.</returns>
		/// <remarks>In the case of no port difference, the list will contain count zero.
		/// Port numbers are the keys of the list.</remarks>
		SortedList<byte, DpiPortDifference> ComparePorts(IDpiNode otherNode);

		/// <summary>
		/// Compares a feature port.
		/// </summary>
		/// <param name="portNumber">The port to compare.</param>
		/// <param name="otherNode">The other node to compare to.</param>
		/// <returns>Compares the port of one node to another.</returns>
		DpiPortDifference ComparePort(byte portNumber, IDpiNode otherNode);
		
		/// <summary>
		/// Gets the write enabled value for the node.
		/// </summary>
		IDpiWriteEnabledValue WriteEnabled { get; }
	}
}
