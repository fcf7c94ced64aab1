/*
 * Serves as a base for report writers. CreateContent walks the items in list order and hands each
 * one to the abstract insert method that matches its DataType. Subclasses supply the actual
 * output, the report name and Generate.
 */
namespace NORSAREX.Utilities.Reporting
{
    using System.Collections.Generic;

    using NORSAREX.Device.Interfaces.Reporting;

    public abstract class ReportingGenerator : IReportingGenerator
    {
        public abstract string ReportFullName { get; set; }

        public abstract bool Generate(List<IReportingData> reportingDatas);

        public abstract void InsertText(IReportingData reportingData);

        public abstract void InsertHeader(IReportingData reportingData);

        public abstract void InsertFooter(IReportingData reportingData);

        public abstract void InsertTable(IReportingData reportingData);

        public void CreateContent(List<IReportingData> reportingDatas)
        {
            foreach (var reportingData in reportingDatas)
            {
                // Null entries are skipped rather than failing.
                if (reportingData == null)
                {
                    continue;
                }

                // Items of any other DataType are ignored.
                switch (reportingData.DataType)
                {
                    case ReportingDataType.Text:
                        this.InsertText(reportingData);
                        break;
                    case ReportingDataType.Header:
                        this.InsertHeader(reportingData);
                        break;
                    case ReportingDataType.Footer:
                        this.InsertFooter(reportingData);
                        break;
                    case ReportingDataType.Table:
                        this.InsertTable(reportingData);
                        break;
                }
            }
        }
    }
}
