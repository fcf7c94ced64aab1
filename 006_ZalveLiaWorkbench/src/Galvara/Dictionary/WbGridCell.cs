namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// Types of WbGrid cells.
  /// </summary>
  public enum WbGridCell
  {
    /// <summary>
    /// Not an actual cell.
    /// </summary>
    None,

    /// <summary>
    /// Any cell.
    /// </summary>
    AnyCell,

    /// <summary>
    /// Any record field cell.
    /// </summary>
    AnyRecordFieldCell,

    /// <summary>
    /// Any nested table cell.
    /// </summary>
    AnyNestedTableCell,

    /// <summary>
    /// Any group cell.
    /// </summary>
    AnyGroupCell,

    /// <summary>
    /// Any summary cell.
    /// </summary>
    AnySummaryCell,

    /// <summary>
    /// Any header cell.
    /// </summary>
    AnyHeaderCell,

    /// <summary>
    /// Any indent cell.
    /// </summary>
    AnyIndentCell,

    /// <summary>
    /// Any preview cell.
    /// </summary>
    AnyPreviewCell,

    /// <summary>
    /// Empty cell.
    /// </summary>
    EmptyCell,

    /// <summary>
    /// The top left corner header.
    /// </summary>
    TopLeftHeaderCell,

    /// <summary>
    /// Column or group caption row header.
    /// </summary>
    RowHeaderCell,

    /// <summary>
    /// Column header cell.
    /// </summary>
    ColumnHeaderCell,

    /// <summary>
    /// Column header cell with filter button.
    /// </summary>
    ColumnHeaderWithFilterCell,

    /// <summary>
    /// Plus/minus expandable cell.
    /// </summary>
    RecordRowHeaderCell,

    /// <summary>
    /// Record preview row header.
    /// </summary>
    RecordPreviewRowHeaderCell,

    /// <summary>
    /// Group footer (summary) row header.
    /// </summary>
    GroupFooterRowHeaderCell,

    /// <summary>
    /// Group header row header cell.
    /// </summary>
    GroupHeaderRowHeaderCell,

    /// <summary>
    /// Group preview row header.
    /// </summary>
    GroupPreviewRowHeaderCell,

    /// <summary>
    /// Add new record row header.
    /// </summary>
    AddNewRecordRowHeaderCell,

    /// <summary>
    /// Alternate record row header.
    /// </summary>
    AlternateRecordRowHeaderCell,

    /// <summary>
    /// GroupCaption row header indicator.
    /// </summary>
    GroupCaptionRowHeaderCell,

    /// <summary>
    /// Filter bar row header.
    /// </summary>
    FilterBarRowHeaderCell,

    /// <summary>
    /// Empty section row header.
    /// </summary>
    EmptySectionRowHeaderCell,

    /// <summary>
    /// Record expand/collapse button cell.
    /// </summary>
    RecordPlusMinusCell,

    /// <summary>
    /// Record field (non-alternate) cell.
    /// </summary>
    RecordFieldCell,

    /// <summary>
    /// Alternate record field cell.
    /// </summary>
    AlternateRecordFieldCell,

    /// <summary>
    /// Add new record row cell.
    /// </summary>
    AddNewRecordFieldCell,

    /// <summary>
    /// Record preview cell.
    /// </summary>
    RecordPreviewCell,

    /// <summary>
    /// Group preview cell.
    /// </summary>
    GroupPreviewCell,

    /// <summary>
    /// Nested table row header.
    /// </summary>
    NestedTableRowHeaderCell,

    /// <summary>
    /// Nested table detail indent cell.
    /// </summary>
    NestedTableIndentCell,

    /// <summary>
    /// Nested table detail indent "T" gridline cell.
    /// </summary>
    NestedTableIndentTCell,

    /// <summary>
    /// Nested table detail indent "L" gridline cell.
    /// </summary>
    NestedTableIndentLCell,

    /// <summary>
    /// Nested table detail indent "I" gridline cell.
    /// </summary>
    NestedTableIndentICell,

    /// <summary>
    /// Nested table detail cell.
    /// </summary>
    NestedTableCell,

    /// <summary>
    /// Group footer indent cell.
    /// </summary>
    GroupIndentCell,

    /// <summary>
    /// Group footer indent "I" gridline cell.
    /// </summary>
    GroupIndentICell,

    /// <summary>
    /// Group footer indent "T" gridline cell.
    /// </summary>
    GroupIndentTCell,

    /// <summary>
    /// Group footer indent "L" gridline cell.
    /// </summary>
    GroupIndentLCell,

    /// <summary>
    /// Group caption plus/minus expandable cell.
    /// </summary>
    GroupCaptionPlusMinusCell,

    /// <summary>
    /// Group caption section cell.
    /// </summary>
    GroupCaptionCell,

    /// <summary>
    /// Group header section cell.
    /// </summary>
    GroupHeaderSectionCell,

    /// <summary>
    /// Group footer (summary) section cell.
    /// </summary>
    GroupFooterSectionCell,

    /// <summary>
    /// Group header indent cell.
    /// </summary>
    GroupHeaderIndentCell,

    /// <summary>
    /// Group footer indent cell.
    /// </summary>
    GroupFooterIndentCell,

    /// <summary>
    /// Filter bar section cell.
    /// </summary>
    FilterBarCell,

    /// <summary>
    /// Group header of footer (summary) cell.
    /// </summary>
    SummaryFieldCell,

    /// <summary>
    /// Summary fill row cell.
    /// </summary>
    SummaryFillRowCell,

    /// <summary>
    /// Record footer title cell.
    /// </summary>
    SummaryTitleCell,

    /// <summary>
    /// Record footer title header cell.
    /// </summary>
    SummaryRowHeaderCell,

    /// <summary>
    /// Empty part in summary indent.
    /// </summary>
    SummaryEmptyCell,

    /// <summary>
    /// Group caption summary cell.
    /// </summary>
    GroupCaptionSummaryCell,

    /// <summary>
    /// Uses new stacked header.
    /// </summary>
    StackedHeaderCell,
  }
}
