/*
 * Builds the RDL table definition for a report from a ReportSettings object. The table has one
 * column per field, a header row of captions repeated on each page, one detail row bound to the
 * dataset fields, and the no-rows message. CreateTable stores the settings in a field before
 * calling the private builders, which all read that field, so they work only after CreateTable has
 * set it. Each RDL object pairs its Items array with an element-name array in the same order, so
 * the two must be edited together.
 */
namespace JALROTIX.PVcReportViewerLibrary
{
    class TableRdlGenerator
    {
        /// <summary>
        /// Set by each CreateTable call and read by every builder below. A second call replaces it,
        /// so one generator builds one table at a time.
        /// </summary>
        private ReportSettings m_ReportSettings;

        /// <summary>
        /// Returns a new table on each call. reportSettings must not be null, because its lists are
        /// read straight away.
        /// </summary>
        public Rdl.TableType CreateTable(ReportSettings reportSettings)
        {
            m_ReportSettings = reportSettings;
            Rdl.TableType table = new Rdl.TableType();

            //Table
            table.Name = "Table1";
            // The items follow the element names on the next line: columns, header, details, then
            // the NoRowsMessage text. The array fills left to right, so CreateTableColumns runs
            // first and throws on a short ColumnWidths list before the other parts are built.
            table.Items = new object[] { CreateTableColumns(), CreateHeader(), CreateDetails(), m_ReportSettings.NoRowsMessage };
            table.ItemsElementName = new Rdl.ItemsChoiceType21[] { Rdl.ItemsChoiceType21.TableColumns, Rdl.ItemsChoiceType21.Header, 
                                                                          Rdl.ItemsChoiceType21.Details, Rdl.ItemsChoiceType21.NoRows };
            return table;
        }

        #region Header

        private Rdl.HeaderType CreateHeader()
        {
            Rdl.HeaderType header = new Rdl.HeaderType();
            // The true value is RepeatOnNewPage, so the caption row is printed again at the top of
            // each page of the report.
            header.Items = new object[] { CreateHeaderTableRows(), true };
            header.ItemsElementName = new Rdl.ItemsChoiceType20[] { Rdl.ItemsChoiceType20.TableRows, Rdl.ItemsChoiceType20.RepeatOnNewPage };
            return header;
        }

        private Rdl.TableRowsType CreateHeaderTableRows()
        {
            Rdl.TableRowsType tableRows = new Rdl.TableRowsType();
            tableRows.TableRow = new Rdl.TableRowType[] { CreateHeaderTableRow() };
            return tableRows;
        }

        private Rdl.TableRowType CreateHeaderTableRow()
        {
            Rdl.TableRowType tableRow = new Rdl.TableRowType();
            // The row holds its cells plus a fixed height of 0.25in, the same height the detail
            // row uses.
            tableRow.Items = new object[] { CreateHeaderTableCells(), "0.25in" };
            return tableRow;
        }

        private Rdl.TableCellsType CreateHeaderTableCells()
        {
            Rdl.TableCellsType tableCells = new Rdl.TableCellsType();
            // The header length follows HeaderText.Count, but each cell also reads Fields[index].
            // Fields therefore needs at least as many entries as HeaderText, or the loop throws,
            // and any extra fields get no header cell. For example, HeaderText {"Name","Data
            // Type"} with Fields {"Name","Type"} gives cells named Name_Header and Type_Header.
            tableCells.TableCell = new Rdl.TableCellType[m_ReportSettings.HeaderText.Count];
            for (int index = 0; index < m_ReportSettings.HeaderText.Count; index++)
            {
                tableCells.TableCell[index] = CreateHeaderTableCell(m_ReportSettings.HeaderText[index], m_ReportSettings.Fields[index]);
            }
            return tableCells;
        }

        private Rdl.TableCellType CreateHeaderTableCell(string headerText, string fieldName)
        {
            Rdl.TableCellType tableCell = new Rdl.TableCellType();
            tableCell.Items = new object[] { CreateHeaderTableCellReportItems(headerText, fieldName) };
            return tableCell;
        }

        private Rdl.ReportItemsType CreateHeaderTableCellReportItems(string headerText, string fieldName)
        {
            Rdl.ReportItemsType reportItems = new Rdl.ReportItemsType();
            reportItems.Items = new object[] { CreateHeaderTableCellTextbox(headerText, fieldName) };
            return reportItems;
        }

        private Rdl.TextboxType CreateHeaderTableCellTextbox(string headerText, string fieldName)
        {
            Rdl.TextboxType textbox = new Rdl.TextboxType();
            // The _Header suffix keeps this name apart from the detail textbox, which uses the
            // bare field name. RDL needs report item names to be unique.
            textbox.Name = fieldName + "_Header";
            // headerText is a literal caption, not an expression. The trailing true is CanGrow, so
            // a long caption makes the cell taller instead of being cut off.
            textbox.Items = new object[] { headerText, CreateHeaderTableCellTextboxStyle(), true };
            textbox.ItemsElementName = new Rdl.ItemsChoiceType14[] { Rdl.ItemsChoiceType14.Value, Rdl.ItemsChoiceType14.Style, Rdl.ItemsChoiceType14.CanGrow };
            return textbox;
        }

        private Rdl.StyleType CreateHeaderTableCellTextboxStyle()
        {
            Rdl.BorderColorStyleWidthType borderStyle = new Rdl.BorderColorStyleWidthType();
            borderStyle.Items = new object[] { "Solid" };
            // The single Default entry applies the Solid style to all four sides of the cell
            // border.
            borderStyle.ItemsElementName = new Rdl.ItemsChoiceType3[] { Rdl.ItemsChoiceType3.Default };
            Rdl.StyleType style = new Rdl.StyleType();
            // These values line up with the element names below. They give weight 700 (bold), 9pt
            // text, the solid border, a LightGrey background, centred and middle-aligned text, and
            // the SimSun font.
            style.Items = new object[] { "700", "9pt", borderStyle, "LightGrey", "Center", "Middle", "SimSun" };
            style.ItemsElementName = new Rdl.ItemsChoiceType5[] { Rdl.ItemsChoiceType5.FontWeight, Rdl.ItemsChoiceType5.FontSize, Rdl.ItemsChoiceType5.BorderStyle, 
                                                                          Rdl.ItemsChoiceType5.BackgroundColor, Rdl.ItemsChoiceType5.TextAlign, Rdl.ItemsChoiceType5.VerticalAlign, 
                                                                          Rdl.ItemsChoiceType5.FontFamily };
            return style;
        }

        #endregion

        #region Details

        private Rdl.DetailsType CreateDetails()
        {
            Rdl.DetailsType details = new Rdl.DetailsType();
            details.Items = new object[] { CreateTableRows() };
            return details;
        }

        private Rdl.TableRowsType CreateTableRows()
        {
            Rdl.TableRowsType tableRows = new Rdl.TableRowsType();
            // Only one detail row is defined, and the table repeats it for each row in the bound
            // dataset.
            tableRows.TableRow = new Rdl.TableRowType[] { CreateTableRow() };
            return tableRows;
        }

        private Rdl.TableRowType CreateTableRow()
        {
            Rdl.TableRowType tableRow = new Rdl.TableRowType();
            tableRow.Items = new object[] { CreateTableCells(), "0.25in" };
            return tableRow;
        }

        private Rdl.TableCellsType CreateTableCells()
        {
            Rdl.TableCellsType tableCells = new Rdl.TableCellsType();
            // The cell count follows Fields.Count, and each cell reads TextAlign[index], so
            // TextAlign must be at least as long as Fields.
            tableCells.TableCell = new Rdl.TableCellType[m_ReportSettings.Fields.Count];
            for (int index = 0; index < m_ReportSettings.Fields.Count; index++)
            {
                tableCells.TableCell[index] = CreateTableCell(m_ReportSettings.Fields[index], m_ReportSettings.TextAlign[index]);
            }
            return tableCells;
        }

        private Rdl.TableCellType CreateTableCell(string fieldName, string alignment)
        {
            Rdl.TableCellType tableCell = new Rdl.TableCellType();
            tableCell.Items = new object[] { CreateTableCellReportItems(fieldName, alignment) };
            return tableCell;
        }

        private Rdl.ReportItemsType CreateTableCellReportItems(string fieldName, string alignment)
        {
            Rdl.ReportItemsType reportItems = new Rdl.ReportItemsType();
            reportItems.Items = new object[] { CreateTableCellTextbox(fieldName, alignment) };
            return reportItems;
        }

        private Rdl.TextboxType CreateTableCellTextbox(string fieldName, string alignment)
        {
            Rdl.TextboxType textbox = new Rdl.TextboxType();
            // Detail textboxes take the field name itself, so two equal entries in Fields give
            // duplicate item names.
            textbox.Name = fieldName;
            // The value is an RDL expression. For example, a field Name becomes
            // "=Fields!Name.Value", so each entry in Fields must name a column of the bound
            // dataset.
            textbox.Items = new object[] { "=Fields!" + fieldName + ".Value", CreateTableCellTextboxStyle(alignment), true };
            textbox.ItemsElementName = new Rdl.ItemsChoiceType14[] { Rdl.ItemsChoiceType14.Value, Rdl.ItemsChoiceType14.Style, Rdl.ItemsChoiceType14.CanGrow };
            return textbox;
        }

        private Rdl.StyleType CreateTableCellTextboxStyle(string alignment)
        {
            Rdl.BorderColorStyleWidthType borderStyle = new Rdl.BorderColorStyleWidthType();
            borderStyle.Items = new object[] { "Solid" };
            borderStyle.ItemsElementName = new Rdl.ItemsChoiceType3[] { Rdl.ItemsChoiceType3.Default };
            Rdl.StyleType style = new Rdl.StyleType();
            // Unlike the header style, there is no weight or background here. Alignment comes from
            // the caller's TextAlign entry, such as "Left" or "Right", and the order again matches
            // the element names below.
            style.Items = new object[] { alignment, "9pt", borderStyle, "Middle", "SimSun" };
            style.ItemsElementName = new Rdl.ItemsChoiceType5[] { Rdl.ItemsChoiceType5.TextAlign, Rdl.ItemsChoiceType5.FontSize, Rdl.ItemsChoiceType5.BorderStyle, Rdl.ItemsChoiceType5.VerticalAlign, Rdl.ItemsChoiceType5.FontFamily };
            return style;
        }

        #endregion

        #region Columns

        private Rdl.TableColumnsType CreateTableColumns()
        {
            Rdl.TableColumnsType tableColumns = new Rdl.TableColumnsType();
            // Columns are sized by Fields.Count, but each width comes from ColumnWidths[index], so
            // ColumnWidths needs at least that many entries.
            tableColumns.TableColumn = new Rdl.TableColumnType[m_ReportSettings.Fields.Count];
            for (int index = 0; index < m_ReportSettings.Fields.Count; index++)
            {
                tableColumns.TableColumn[index] = CreateTableColumn(m_ReportSettings.ColumnWidths[index]);
            }
            return tableColumns;
        }

        private Rdl.TableColumnType CreateTableColumn(string columnWidth)
        {
            Rdl.TableColumnType tableColumn = new Rdl.TableColumnType();
            // The width string, such as "1.5in", passes through unchanged, so it carries whatever
            // unit the caller wrote.
            tableColumn.Items = new object[] { columnWidth };
            return tableColumn;
        }

        #endregion
    }
}
