namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	using System;

	/// <summary>
	/// Bit flags for the Feedback Descriptor Bits for DPI Peripherals.
	/// </summary>
	/// <remarks>Changed to uint for serialization due to
	/// http://msdn.microsoft.com/en-us/library/system.runtime.serialization.enummemberattribute.value.aspx</remarks>
	[Flags]
	public enum FeedbackDescriptorFlags : uint
	{
		/// <summary>
		/// No flags.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// Data type of feedback bit 1.
		/// </summary>
		DataTypeBit1 = 0x01,

		/// <summary>
		/// Data type of feedback bit 2.
		/// </summary>
		DataTypeBit2 = 0x02,

		/// <summary>
		/// Data type of feedback bit 3.
		/// </summary>
		DataTypeBit3 = 0x04,

		/// <summary>
		/// Sign type.
		/// </summary>
		SignType = 0x08,

		/// <summary>
		/// Decimal place bit 0 of the enumeration.
		/// </summary>
		DecimalPlaceBit0 = 0x100,

		/// <summary>
		/// Decimal place bit 1 of the enumeration.
		/// </summary>
		DecimalPlaceBit1 = 0x200,

		/// <summary>
		/// Decimal place bit 2 of the enumeration.
		/// </summary>
		DecimalPlaceBit2 = 0x400,

		/// <summary>
		/// Decimal place bit 3 of the enumeration.
		/// </summary>
		DecimalPlaceBit3 = 0x800,
	}
}
