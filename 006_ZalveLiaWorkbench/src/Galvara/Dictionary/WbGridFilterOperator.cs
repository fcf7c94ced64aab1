namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// The operator to use for a user filter evaluation.
  /// </summary>
  public enum WbGridFilterOperator
  {
    /// <summary>
    /// Check if the first given text starts with the second given text.
    /// </summary>
    StartsWith,

    /// <summary>
    /// Check if the first given text ends with the second given text.
    /// </summary>
    EndsWith,

    /// <summary>
    /// Check if the first given text and the second given text are equal.
    /// </summary>
    Equals,

    /// <summary>
    /// Check if the first given text and the second given text are different.
    /// </summary>
    NotEquals,

    /// <summary>
    /// Check if the first given text is less than the second given text.
    /// </summary>
    LessThan,

    /// <summary>
    /// Check if the first given text is less than or equal to the second given text.
    /// </summary>
    LessThanOrEqualTo,

    /// <summary>
    /// Check if the first given text is greater than the second given text.
    /// </summary>
    GreaterThan,

    /// <summary>
    /// Check if the first given text is greater than or equal to the second given text.
    /// </summary>
    GreaterThanOrEqualTo,

    /// <summary>
    /// Check if the first given text like the second given text.
    /// </summary>
    Like,

    /// <summary>
    /// Check if the first given text match the second given text.
    /// </summary>
    Match,

    /// <summary>
    /// None.
    /// </summary>
    None,

    /// <summary>
    /// Is and IsNot: the equality tests under the names that the dictionary filters (144) use.
    /// </summary>
    Is = Equals,
    IsNot = NotEquals,
    // The names the workbench's grid filter (096) uses: the operators above under its names;
    // Between is not above, and no file gives its value, so the next free one is taken.
    Equal = Equals,
    NotEqual = NotEquals,
    BeginsWith = StartsWith,
    GreaterThanOrEqual = GreaterThanOrEqualTo,
    LessThanOrEqual = LessThanOrEqualTo,
    Between = None + 1
  }
}
