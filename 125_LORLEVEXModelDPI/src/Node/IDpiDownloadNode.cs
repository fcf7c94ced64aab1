using System.Collections.Generic;

using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
	/// <summary>
	/// Represents a DPI device.
	/// </summary>
	public interface IDpiDownloadNode
	{
		/// <summary>
		/// Gets the manager of DPI Nodes.
		/// </summary>
		IDpiNode Manager { get; }

		/// <summary>
		/// Download the node with the specified write size.
		/// </summary>
		/// <param name="token">The network token that guarantees only one task per device is 
		/// being executed at a time. If null, it will be given false.</param>
		/// <param name="options">Options for downloading.</param>
		void SynchronousWrite(TaskToken token, DpiDownloadOptions options);

		/// <summary>
		/// Download the node with the specified write size.
		/// </summary>
		/// <param name="token">The network token that guarantees only one task per device is 
		/// being executed at a time. If null, it will be given false.</param>
		/// <param name="options">Options for downloading.</param>
		/// <param name="ports">Ports to download.</param>
		void SynchronousWrite(TaskToken token, DpiDownloadOptions options, IEnumerable<byte> ports);

		/// <summary>
		/// Downloads the CIPSafety data for the node.
		/// </summary>
		/// <param name="token">Represents the current task being executed, to be aborted in case of a cancellation.</param>
		/// <param name="options">The download options.</param>
		void SynchronousCipWrite(TaskToken token, DpiDownloadOptions options);

		/// <summary>
		/// Downloads the CIPSafety data for the node only for the specified ports.
		/// </summary>
		/// <param name="token">Represents the current task being executed, to be aborted in case of a cancellation.</param>
		/// <param name="options">The download options.</param>
		/// <param name="ports">List of ports that need to be updated.</param>
		void SynchronousCipWrite(TaskToken token, DpiDownloadOptions options, IEnumerable<byte> ports);
	}
}
