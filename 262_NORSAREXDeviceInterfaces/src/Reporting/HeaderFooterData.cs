using System;

namespace NORSAREX.Device.Interfaces.Reporting
{
	/// <summary>
	/// HeaderFooterData is a means of passing LC model information to the reporting process.
	/// </summary>
	public class HeaderFooterData : IReportingData
	{
		/// <summary>
		/// Gets or sets data type for this object.
		/// </summary>
		public ReportingDataType DataType
		{
			// The data type is settable here, unlike in the table and text data, so the creator
			// must assign it.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets creating date.
		/// </summary>
		public DateTime CreatingDate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets page number.
		/// </summary>
		public string Page
		{
			get;
			set;
		}
	}
}
