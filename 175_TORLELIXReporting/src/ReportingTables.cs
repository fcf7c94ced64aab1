/*
 * Holds a table row as a growing list of cells, each carrying one piece of report data. Cells are
 * returned by position and enumerated in the order they were added.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
  public class TableCell
  {
    public IReportingData Data { get; set; }
  }

  public class TableRow : IEnumerable
  {
    public IEnumerable<TableCell> Cells
    {
      get
      {
        return cells_;
      }
    }

    public TableCell this[int column]
    {
      get
      {
        // A column at or past the cell count gives null instead of throwing; e.g. with 3 cells,
        // index 3 returns null.
        return column < cells_.Count() ? cells_[column] : null;
      }
    }

    public TableCell AddCell()
    {
      TableCell newTableCell = new TableCell();
      cells_.Add(newTableCell);

      return newTableCell;
    }

    public IEnumerator GetEnumerator()
    {
      return cells_.GetEnumerator();
    }

    private readonly List<TableCell> cells_ = new List<TableCell>();
  }
}
