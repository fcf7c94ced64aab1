using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces.Reporting
{
    /// <summary>
	/// TableData is a means of passing standard table information to the reporting process
	/// </summary>
	public class TableData : IReportingData, IEnumerable
	{
        /// <summary>
        /// Rows are created only through AddRow, so each row starts with ColumnCount cells.
        /// </summary>
        private readonly List<TableRow> rows_ = new List<TableRow>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="columnCount">Column number</param>
		/// <param name="style">Table style</param>
		public TableData(int columnCount, BordersStyle style)
        {
            ColumnCount = columnCount;
			BordersStyle = style;
        }

		/// <summary>
		/// Gets data type for this object
		/// </summary>
		public ReportingDataType DataType
        {
            get
            {
                return ReportingDataType.Table;
            }
        }

		/// <summary>
		/// Gets table row.
		/// </summary>
		public IEnumerable<TableRow> Rows
        {
            get
            {
                // This returns the live list, so a caller can cast it back and change the rows.
                return rows_;
            }
        }

		/// <summary>
		/// Gets and sets Column counts
		/// </summary>
		public int ColumnCount
        {
            get;
            private set;
        }

		/// <summary>
		/// Gets and sets bordes style
		/// </summary>
		public BordersStyle BordersStyle
        {
            get;
            private set;
        }

        /// <summary>
		/// Gets a row by index
		/// </summary>
        /// <param name="row">row index</param>
		/// <returns>A TableRow object</returns>
        public TableRow this[int row]
        {
            get
            {
                // An index past the end returns null instead of throwing, but a negative index
                // still throws.
                if (row >= rows_.Count())
                {
                    return null;
                }
                else
                {
                    return rows_[row];
                }
            }
        }

        /// <summary>
		/// Gets a cell by the index
		/// </summary>
        /// <param name="row">Row index</param>
        /// <param name="column">Column index</param>
		/// <returns>A TableCell object</returns>
        public TableCell this[int row, int column]
        {
            get
            {
                // Here an out-of-range row index throws from the list. A column past the end
                // returns null from the row.
                if (rows_[row] == null)
                {
                    return null;
                }
                else
                {
                    return rows_[row][column];
                }
            }
        }

		/// <summary>
		/// Add table row
		/// </summary>
		/// <returns>A TableRow object</returns>
		public TableRow AddRow()
        {
            TableRow newRow = new TableRow();
            // The column count is fixed at construction, so rows added later keep the same width.
            for (int i = 0; i < ColumnCount; i++)
            {
                newRow.AddCell();
            }

            rows_.Add(newRow);
            return newRow;
        }

        #region 実装 IEnumerable

        public IEnumerator GetEnumerator()
        {
            return rows_.GetEnumerator();
        }
        #endregion
	}
}
