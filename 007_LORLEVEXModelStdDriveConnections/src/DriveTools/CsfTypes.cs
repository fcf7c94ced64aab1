namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
	public enum PortType
	{
		Real = 0x01,
		Virtual = 0x02,
		Diagnostic = 0x03
	}

	/// <summary>
	/// Class types for a module
	/// </summary>
	public enum ObjectClasses
	{
		/// <summary>
		/// Negative means the data could not be parsed as any class; Unknown is set far apart at
		/// 100 from the sequential codes.
		/// </summary>
		IllegalFormat = -1,
		DPI,				// 00
		ScanPort,			// 01
		Serial95,			// 02
		Stromberg,          // 03
		BothDpiScanport,    // 04 
		DSI,				// 05
		MDI,				// 06
		Unknown = 0x64		// 100
	}

	/// <summary>
	/// Data Types for Parameter Settings, etc. (Matches Descriptor)
	/// </summary>
	public enum DtlsDataType
	{
		UNKNOWN = -1,
		/// <summary>
		/// These values follow the descriptor's data type codes, so they must not be renumbered.
		/// </summary>
		BOOL_8 = 0x0000,
		BOOL_16 = 0x0001,
		BYTE = 0x0002,
		WORD = 0x0003,
		DWORD = 0x0004,
		TCHAR = 0x0005,
		REAL = 0x0006,
		REVISION = 0x0007,  
		/// <summary>
		/// Codes are not contiguous: gaps between REVISION, BOOL_32 and STRING belong to the
		/// descriptor.
		/// </summary>
		BOOL_32 = 0x000F,      // Used for Bit Discretes where it makes sense from a Base Type point of view.
		STRING = 0x0017
	}
}
