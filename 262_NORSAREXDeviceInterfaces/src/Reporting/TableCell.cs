namespace NORSAREX.Device.Interfaces.Reporting
{
    /// <summary>
	/// TableCell is a means of passing standard table information to the reporting process
	/// </summary>
	public class TableCell
	{
        /// <summary>
		/// Gets or sets IReportingData.
		/// </summary>
        public IReportingData Data
        {
            // A cell may hold any reporting data, including text or a nested table.
            get;
            set;
        }
	}
}
