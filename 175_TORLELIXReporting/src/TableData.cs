/*
 * Describes a report table: a fixed column count, a border style, and rows that are created
 * already holding one empty cell per column. Cells are reached by row and column index, and the
 * table reports its data type as Table so a generator can dispatch on it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
  public enum BordersStyle
  {
    LeftRightWithoutBorder,
    Signature
  }

  public class TableData : IReportingData, IEnumerable
  {
    public ReportingDataType DataType
    {
      get
      {
        return ReportingDataType.Table;
      }
    }

    public IEnumerable<TableRow> Rows
    {
      get
      {
        return rows_;
      }
    }

    public int ColumnCount { get; private set; }

    public BordersStyle BordersStyle { get; private set; }

    public TableData(int columnCount, BordersStyle style)
    {
      ColumnCount = columnCount;
      BordersStyle = style;
    }

    public TableRow this[int row]
    {
      get
      {
        // A row at or past the row count gives null; e.g. with 2 rows, index 2 returns null.
        return row < rows_.Count() ? rows_[row] : null;
      }
    }

    public TableCell this[int row, int column]
    {
      get
      {
        // The column lookup goes through TableRow's indexer, so a column past that row's cells
        // returns null.
        return rows_[row] != null ? rows_[row][column] : null;
      }
    }

    public TableRow AddRow()
    {
      TableRow newRow = new TableRow();

      // Each new row gets exactly ColumnCount cells with no data, so every row matches the column
      // count; a count of zero gives rows with no cells.
      for (int i = 0; i < ColumnCount; i++)
      {
        newRow.AddCell();
      }

      rows_.Add(newRow);

      return newRow;
    }

    public IEnumerator GetEnumerator()
    {
      return rows_.GetEnumerator();
    }

    private readonly List<TableRow> rows_ = new List<TableRow>();
  }
}
