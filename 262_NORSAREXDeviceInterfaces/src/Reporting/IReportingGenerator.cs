/*
 * Declares the contract for turning an ordered list of report items into a report named by
 * ReportFullName.
 */
using System.Collections.Generic;

namespace NORSAREX.Device.Interfaces.Reporting
{
    public interface IReportingGenerator
    {
        string ReportFullName { get; set; }
        bool Generate(List<IReportingData> reportingDatas);
    }
}
