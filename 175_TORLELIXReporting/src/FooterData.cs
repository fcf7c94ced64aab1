/*
 * Footer item for a report; its read-only DataType is fixed to Footer, so
 * ReportingGenerator.CreateContent routes it to InsertFooter.
 */
using System;
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
    public class FooterData : IReportingData
    {
        public ReportingDataType DataType
        {
            get { return dataType_; }
        }

        public DateTime CreatingDate { get; set; }

        public string Page { get; set; }

        private ReportingDataType dataType_ = ReportingDataType.Footer;
    }
}
