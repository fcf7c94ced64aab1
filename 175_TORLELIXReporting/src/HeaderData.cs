/*
 * Header item for a report; its read-only DataType is fixed to Header, so
 * ReportingGenerator.CreateContent routes it to InsertHeader.
 */
using System;
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
    public class HeaderData : IReportingData
    {
        public ReportingDataType DataType
        {
            get { return dataType_; }
        }

        public DateTime CreatingDate { get; set; }

        public string Page { get; set; }

        private ReportingDataType dataType_ = ReportingDataType.Header;
    }
}
