namespace LORLEVEX.Model.DPI.Parameters
{
	/// <summary>
	/// Instances for DPI indirect parameters that contain lists for a particular type.
	/// </summary>
	public enum DpiIndirectTypeSpecificInstances : ushort
	{
		/// <summary>
		/// Instance of the Analog 
		/// </summary>
		AnalogInputList = 0xFFFF,

		/// <summary>
		/// Digital Input List
		/// </summary>
		DigitalInputList = 0xFFFE,

		/// <summary>
		/// Feedback List
		/// </summary>
		FeedBackList = 0xFFFD,

		/// <summary>
		/// Analog Output List.
		/// </summary>
		AnalogOutputList = 0xFFFC,

		/// <summary>
		/// Digital Output List.
		/// </summary>
		DigitalOutputList = 0xFFFB,

		/// <summary>
		/// undefined type5.
		/// </summary>
		UndefinedType5 = 0xFFFA,

		/// <summary>
		/// undefined type6.
		/// </summary>
		UndefinedType6 = 0xFFF9,

		/// <summary>
		/// undefined type7.
		/// </summary>
		UndefinedType7 = 0xFFF8,

		/// <summary>
		/// undefined type8.
		/// </summary>
		UndefinedType8 = 0xFFF7,

		/// <summary>
		/// undefined type9.
		/// </summary>
		UndefinedType9 = 0xFFF6,

		/// <summary>
		/// undefined type10.
		/// </summary>
		UndefinedType10 = 0xFFF5,

		/// <summary>
		/// undefined type11.
		/// </summary>
		UndefinedType11 = 0xFFF4,

		/// <summary>
		/// undefined type12.
		/// </summary>
		UndefinedType12 = 0xFFF3,

		/// <summary>
		/// undefined type13.
		/// </summary>
		UndefinedType13 = 0xFFF2,
	}
}
