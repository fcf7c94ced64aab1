/*
 * Report options: page orientation, header or footer placement, image scaling or splitting, the
 * two output formats, and the kinds of report data item.
 */
namespace TORLELIX.ModelInterface.Reporting
{
    public enum DocumentOrientation
    {
        Portrait,
        Landscape
    }

    public enum HeaderFooterOption
    {
        None,
        Header,
        Footer
    }

    public enum ImageOption
    {
        None,
        Scale,
        Split
    }

    public enum OutputType
    {
        MSWord,
        PDF
    }

    public enum ReportingDataType
    {
        Text,
        Image,
        Header,
        Footer,
        Table
    }
}
