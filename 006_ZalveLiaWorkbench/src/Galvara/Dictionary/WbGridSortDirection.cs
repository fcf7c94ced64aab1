namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// Sort Direction
  /// </summary>
  public enum WbGridSortDirection
  {
    /// <summary>
    /// Sorts in Ascending Order
    /// </summary>
    Ascending,

    /// <summary>
    /// Sorts in Descending Order
    /// </summary>
    Descending,
    
    /// <summary>
    /// No Sort
    /// </summary>
    None
  }
}
