using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NORSAREX.Device.Interfaces.Reporting
{
    /// <summary>
	/// TableRow is a means of passing standard table information to the reporting process
	/// </summary>
	public class TableRow : IEnumerable
	{
        private readonly List<TableCell> cells_ = new List<TableCell>();

		/// <summary>
		/// Gets table cell.
		/// </summary>
		public IEnumerable<TableCell> Cells
        {
            get
            {
                return cells_;
            }
        }

        /// <summary>
		/// Gets a cell by the index
		/// </summary>
        /// <param name="column">Column index</param>
		/// <returns>A TableCell object</returns>
        public TableCell this[int column]
        {
            get
            {
                // A column past the end returns null. A negative column throws from the list.
                if (column >= cells_.Count())
                {
                    return null;
                }
                else
                {
                    return cells_[column];
                }
            }
        }

		/// <summary>
		/// Add a table cell.
		/// </summary>
		/// <returns>A TableCell object</returns>
		public TableCell AddCell()
        {
            TableCell newCell = new TableCell();
            // Cells start with no data, and the caller fills Data on the returned cell.
            cells_.Add(newCell);
            return newCell;
        }

        #region 実装 IEnumerable

        public IEnumerator GetEnumerator()
	    {            
	        return cells_.GetEnumerator();
	    }

	    #endregion
	}
}
