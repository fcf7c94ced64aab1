/*
 * Holds the settings for producing a report: output type, orientation, image handling,
 * header/footer choice and target file path. The default constructor supplies defaults, and the
 * copy constructor backs Clone.
 */
using System;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.ModelInterface.Reporting
{
    public class ReportingOption : ICloneable
    {
        public OutputType OutputType { get; set; }
        public DocumentOrientation Orientation { get; set; }
        public ImageOption ImageOption { get; set; }

        public HeaderFooterOption HeaderFooterOption { get; set; }

        public string ReportingFileFullName { get; set; }

        public ReportingOption()
        {
            OutputType = OutputType.MSWord;
            Orientation = DocumentOrientation.Portrait;
            ImageOption = ImageOption.Scale;
            HeaderFooterOption = HeaderFooterOption.None;
            // The default path joins the user's Personal folder and a resource-supplied document
            // name with a backslash.
            ReportingFileFullName = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                                  + "\\" + ReportingRes.ReportingDocName;
        }

        /// <summary>
        /// Copies all five properties; a null option throws NullReferenceException.
        /// </summary>
        public ReportingOption(ReportingOption option)
        {
            OutputType = option.OutputType;
            Orientation = option.Orientation;
            ImageOption = option.ImageOption;
            HeaderFooterOption = option.HeaderFooterOption;
            ReportingFileFullName = option.ReportingFileFullName;
        }

        public object Clone()
        {
            return new ReportingOption(this);
        }
    }
}
