using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.DPI.Node
{
	/// <summary>
	/// Factory to provide classes that communicate with the DPI device.
	/// </summary>
	public interface IReadSourceFactory
	{
		/// <summary>
		/// Gets the adapter to read and write the port arrangement with DPI device.
		/// </summary>
		/// <param name="portManagement">The DPI port management object.</param>
		/// <returns>The adapter for providing the port arrangement service.</returns>
		IWritable<FullPortArrangement> GetPortManagementReaderWriter(IDpiPortManagement portManagement);

		/// <summary>
		/// Gets the status feedback read adapter.
		/// </summary>
		/// <param name="statusFeedback">The status feedback to create the read object for.</param>
		/// <returns>The read source for the status feedback.</returns>
		IReadable GetStatusFeedbackRead(IDpiStatusFeedbackValue statusFeedback);

		/// <summary>
		/// Gets the control adapter.
		/// </summary>
		/// <param name="control">Control class associated with the control adapter.</param>
		/// <returns>The write mechanism for the control adapter.</returns>
		IWritable<System.TimeSpan> GetControlAdapter(IStdDriveControl control);

		/// <summary>
		/// Gets the object for writing the command reference.
		/// </summary>
		/// <param name="owner">The node owner.</param>
		/// <returns>The writable command reference property object.</returns>
		IWritable<CommandReference> GetCommandReferenceWriter(IDpiCommandReferenceValue owner);

		/// <summary>
		/// Gets the send dpi generic adapter.
		/// </summary>
		/// <param name="owner">The node owner.</param>
		/// <returns>The send dpi generic interface.</returns>
		ISendDpiGenericAdapter GetSendGenericAdapter(IDpiNode owner);
	}
}
