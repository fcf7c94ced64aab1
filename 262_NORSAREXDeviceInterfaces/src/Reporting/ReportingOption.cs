using System;
using NORSAREX.Globalization;

namespace NORSAREX.Device.Interfaces.Reporting
{
	/// <summary>
	/// Reporting option for LC.
	/// </summary>
	public class ReportingOption : ICloneable
	{
		public ReportingOption()
        {
            // The report file name defaults to the user's Documents folder joined with the
            // localized document name.
            this.OutputType = OutputType.MsWord;
            this.Orientation = DocumentOrientation.Portrait;
            this.ImageOption = ImageOption.Scale;
            this.HeaderFooterOption = HeaderFooterOption.None;
			this.ReportingFileFullName = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
				+ @"\" + ReportingRes.ReportingDocName;
        }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public ReportingOption(ReportingOption option)
		{
			// Every field is a value type or an immutable string, so this copy shares no mutable
			// state with the source.
			this.OutputType = option.OutputType;
			this.Orientation = option.Orientation;
			this.ImageOption = option.ImageOption;
			this.HeaderFooterOption = option.HeaderFooterOption;
			this.ReportingFileFullName = option.ReportingFileFullName;
		}

		/// <summary>
		/// Clone relies on the copy constructor, so any new option property must be copied there
		/// too.
		/// </summary>
		public Object Clone()
		{
			return new ReportingOption(this);
		}

		/// <summary>
		/// Get or sets the output type.
		/// </summary>
		public OutputType OutputType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets document orientation.
		/// </summary>
		public DocumentOrientation Orientation
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets image option.
		/// </summary>
		public ImageOption ImageOption
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets HeaderFooter option.
		/// </summary>
		public HeaderFooterOption HeaderFooterOption
		{
			get;
			set;
		}

		public string ReportingFileFullName
		{
			get;
			set;
		}
	}
}
