/*
 * Abstract base for report generators: subclasses implement Generate and the per-kind insert
 * methods, while CreateContent walks a list of reporting items and dispatches each to the insert
 * method matching its DataType. Because each item's DataType is fixed by its class, the order of
 * the list alone decides the order of inserts. A logger shared by all generators is created lazily
 * on first access.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
    public abstract class ReportingGenerator : IReportingGenerator
    {
        public abstract string ReportFullName { get; set; }

        public abstract void Generate(List<IReportingData> reportingDatas);

        public abstract void InsertImage(IReportingData reportingData);

        public abstract void InsertText(IReportingData reportingData);

        public abstract void InsertHeader(IReportingData reportingData);

        public abstract void InsertFooter(IReportingData reportingData);

        public abstract void InsertTable(IReportingData reportingData);

        private static GSRLogger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // GetCurrentMethod here is this property getter, so DeclaringType resolves to
                    // ReportingGenerator even when called through a subclass.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// The list itself must not be null, since enumerating it in the foreach would throw.
        /// </summary>
        public void CreateContent(List<IReportingData> reportingDatas)
        {
            foreach (IReportingData reportingData in reportingDatas)
            {
                // Null entries are skipped so one missing item does not stop the remaining ones.
                if (reportingData == null)
                {
                    continue;
                }

                // A DataType with no case below matches nothing and that item is passed over
                // without any insert.
                switch (reportingData.DataType)
                {
                    case ReportingDataType.Text:
                        InsertText(reportingData);
                        break;
                    case ReportingDataType.Header:
                        InsertHeader(reportingData);
                        break;
                    case ReportingDataType.Footer:
                        InsertFooter(reportingData);
                        break;
                    case ReportingDataType.Image:
                        InsertImage(reportingData);
                        break;
                    case ReportingDataType.Table:
                        InsertTable(reportingData);
                        break;
                }
            }
        }
    }
}
