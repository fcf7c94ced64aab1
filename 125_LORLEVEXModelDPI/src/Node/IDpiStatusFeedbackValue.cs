namespace LORLEVEX.Model.DPI.Node
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Holds a value of a device's status feedback.
	/// </summary>
	public interface IDpiStatusFeedbackValue : IChangingData<StatusFeedback>
	{
		/// <summary>
		/// Gets the manager of DPI Peripheral Ports Objects.
		/// </summary>
		IDpiNode Manager { get; }
	}
}
