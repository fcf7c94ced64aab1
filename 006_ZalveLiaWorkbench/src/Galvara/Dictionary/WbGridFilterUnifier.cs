namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// The unifier that is used to aggregate the <see cref="WbGridFilterOperator"/> of a user filter text.
  /// </summary>
  public enum WbGridFilterUnifier
  {
    /// <summary>
    /// Check all the filter conditions.
    /// </summary>
    And,

    /// <summary>
    /// Check a one of the filter conditions.
    /// </summary>
    Or,

    /// <summary>
    /// None.
    /// </summary>
    None,
    // No unifier, under the name 096 gives an expression's unset one.
    Empty = None
  }
}
