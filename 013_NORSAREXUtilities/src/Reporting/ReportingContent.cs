/*
 * Builds an ordered list of report items: the given table, then a line-break text item, then a
 * header or footer item when the options ask for one. Each Generate call appends to the same list,
 * which is never cleared here. Items are added in the order a report generator later reads them.
 */
namespace NORSAREX.Utilities.Reporting
{
    using System;
    using System.Collections.Generic;

    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces.Reporting;
    using NORSAREX.Logger;

    using Globalization = NORSAREX.Globalization;

    public class ReportingContent
    {
        private const int BodyFontSize = 10;
        /// <summary>
        /// Created lazily and shared by every text item added without an explicit format.
        /// </summary>
        private CharacterFormat bodyCharFormat_;

        private const bool FontNoBold = false;

        private readonly List<IReportingData> content_ = new List<IReportingData>();

        public List<IReportingData> Content
        {
            get { return this.content_; }
        }
        private CharacterFormat BodyCharFormat
        {
            get
            {
                return this.bodyCharFormat_ ??
                       (this.bodyCharFormat_ = new CharacterFormat { FontSize = BodyFontSize, Bold = FontNoBold });
            }
        }
        /// <summary>
        /// The table and its line break always come before the header or footer.
        /// </summary>
        public void Generate(ReportingOption reportingOption, TableData tableData)
        {
            GenerateTableData(tableData);
            GenerateHeaderFooter(reportingOption.HeaderFooterOption);
        }

        private void GenerateHeaderFooter(HeaderFooterOption headerFooterOption)
        {
            LcLogger.DebugFormat(this.ToString(), "GenerateHeaderFooter");

            // Only Header and Footer add an item; any other option adds nothing.
            switch (headerFooterOption)
            {
                case HeaderFooterOption.Header:
                    // The date is today's UTC date at midnight, and the page label comes from
                    // localized resources.
                    this.CreateHeaderFooterData(ReportingDataType.Header, DateTime.UtcNow.Date, Globalization.ReportingRes.Page);
                    break;
                case HeaderFooterOption.Footer:
                    this.CreateHeaderFooterData(ReportingDataType.Footer, DateTime.UtcNow.Date, Globalization.ReportingRes.Page);
                    break;
            }
        }

        private void CreateHeaderFooterData(ReportingDataType reportingDataType, DateTime creatingDate, string page)
        {
            HeaderFooterData headerFooterData = new HeaderFooterData
            {
                DataType = reportingDataType,
                CreatingDate = creatingDate,
                Page = page,
            };

            this.Content.Add(headerFooterData);
        }

        private void GenerateTableData(IReportingData tableData)
        {
            LcLogger.DebugFormat(ToString(), "GenerateTableData");

            this.Content.Add(tableData);
            // A line-break text item follows each table.
            this.CreateTextData(Environment.NewLine);
        }

        private void CreateTextData(string reportText, CharacterFormat charFormat = null)
        {
            TextData textData = new TextData
            {
                ReportText = reportText,
                CharFormat = charFormat ?? this.BodyCharFormat,
            };

            this.Content.Add(textData);
        }
    }
}
