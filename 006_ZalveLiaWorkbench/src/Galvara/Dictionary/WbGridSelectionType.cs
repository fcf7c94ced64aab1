namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// Selection type for the grid.
  /// </summary>
  public enum WbGridSelectionType
  {
    /// <summary>
    /// Only the complete rows in selection.
    /// </summary>
    RowOnly,

    /// <summary>
    /// Only the complete columns in selection.
    /// </summary>
    ColumnOnly,

    /// <summary>
    /// Only the individual cells in selection.
    /// </summary>
    CellOnly,

    /// <summary>
    /// Rows, columns and cells selection allowed simultaneously.
    /// </summary>
    RowColumn,

    /// <summary>
    /// Uses the grid default.
    /// </summary>
    Default,

    /// <summary>
    /// No selection allowed.
    /// </summary>
    None
  }
}
