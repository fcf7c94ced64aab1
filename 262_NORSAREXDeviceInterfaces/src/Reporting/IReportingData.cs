/*
 * Defines the shared vocabulary for reports: item kinds, output formats, image handling,
 * header/footer placement and page orientation.
 */
namespace NORSAREX.Device.Interfaces.Reporting
{
    public enum ReportingDataType
    {
        Text,
        Header,
        Footer,
        Table
    }

    public enum OutputType
    {
        MsWord,
        Pdf
    }

    public enum ImageOption
    {
        None,
        Scale,
        Split
    }

    public enum HeaderFooterOption
    {
        None,
        Header,
        Footer,
    }

    public enum DocumentOrientation
    {
        Portrait,
        Landscape,
    }

    public interface IReportingData
    {
        /// <summary>
        /// Tells a generator which kind of content each item in its input list carries.
        /// </summary>
        ReportingDataType DataType { get; }
    }
}
