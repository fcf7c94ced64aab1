/*
 * IReportingData items are tagged with a ReportingDataType; IReportingGenerator builds a report
 * from a list of them, named by ReportFullName.
 */
using System.Collections.Generic;

namespace TORLELIX.ModelInterface.Reporting
{
    public interface IReportingData
    {
        ReportingDataType DataType { get; }
    }

    public interface IReportingGenerator
    {
        string ReportFullName { get; set; }
        void Generate(List<IReportingData> reportingDatas);
    }
}
