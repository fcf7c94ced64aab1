namespace LORLEVEX.Model.DPI.Node
{
	using System.Collections.Generic;

	using LORLEVEX.Model.Core;
	using LORLEVEX.Utilities;

	/// <summary>
	/// Represents a DPI device.
	/// </summary>
	public interface IDpiUploadNode : ILongReadable
	{
		/// <summary>
		/// Gets the manager responsible for uploading
		/// </summary>
		IDpiNode Manager { get; }

		/// <summary>
		/// Uploads the node with all objects that are being held internally in the cache.
		/// </summary>
		/// <param name="token">The task's token/</param>
		/// <param name="options">Upload options flags.</param>
		/// <param name="ports">List of ports that need to be updated.</param>
		void Read(TaskToken token, DpiUploadOptions options, IEnumerable<byte> ports);
	}
}
