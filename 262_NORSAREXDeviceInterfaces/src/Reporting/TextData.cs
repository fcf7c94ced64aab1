using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces.Reporting
{
	/// <summary>
	/// TextData is a means of passing LC model information to the reporting process.
	/// </summary>
	public class TextData : IReportingData
	{
		/// <summary>
		/// A string which will be shown in the report.
		/// </summary>
        public string ReportText
		{
			get;
			set;
		}

		/// <summary>
		/// Gets data type for this object.
		/// </summary>
		public ReportingDataType DataType
        {
            get
            {
                // The type is fixed to Text, so this object is always reported as text.
                return ReportingDataType.Text;
            }
        }

        /// <summary>
        /// Character format of text.
        /// </summary>
        public CharacterFormat CharFormat
        {
            get;
            set;
        }
	}
}
