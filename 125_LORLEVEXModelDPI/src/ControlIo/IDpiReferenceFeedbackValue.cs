using System;
using LORLEVEX.Model.Core;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Model.DPI.ControlIo
{
	/// <summary>
	/// The reference and feedback value of a DPI device
	/// </summary>
	[CLSCompliant(false), SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
	public interface IDpiReferenceFeedbackValue
		: IChangingData<IReferenceFeedbackInfo>
	{
		/// <summary>
		/// the control io class this value belongs to
		/// </summary>
		IDpiControlIoClass Manager { get; }
    }
}
