using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace ixmeRex.Utility
{
    /// <summary>
    /// Saves a mapping grid to a spreadsheet and loads one back, through the spreadsheet program's
    /// automation (the interop declarations in Microsoft/Office/Interop/Excel). The first row holds
    /// the column headers; button columns of the grid have no column in the sheet. Without the
    /// spreadsheet program the user is told so and nothing changes.
    /// </summary>
    public static class SpreadSheetHelper
    {
        public static string SheetName { get; set; }

        /// <summary>The most rows a load puts into the grid.</summary>
        public static int MapMaxItems { get; set; }

        public static void SaveMappingItemsInSpreadSheet(DataGridView grid, string fileName)
        {
            _Application excel = StartExcel();
            if (excel == null)
                return;
            try
            {
                _Workbook workbook = (_Workbook)excel.Workbooks.Add(Type.Missing);
                _Worksheet sheet = (_Worksheet)workbook.ActiveSheet;
                if (!string.IsNullOrEmpty(SheetName))
                    sheet.Name = SheetName;
                object cells = sheet.Cells;
                for (int c = 0; c < grid.Columns.Count; c++)
                    SetCell(cells, 1, c + 1, grid.Columns[c].HeaderText);
                for (int r = 0; r < grid.Rows.Count; r++)
                    for (int c = 0; c < grid.Columns.Count; c++)
                        SetCell(cells, r + 2, c + 1, Convert.ToString(grid.Rows[r].Cells[c].Value));
                workbook.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                workbook.Close(false, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to save " + fileName + ": " + ex.Message, "Spreadsheet");
            }
            finally
            {
                excel.Quit();
            }
        }

        public static bool LoadMappingItemsFromSpreadSheet(DataGridView grid, string fileName, DataViewType dataViewType)
        {
            _Application excel = StartExcel();
            if (excel == null)
                return false;
            try
            {
                _Workbook workbook = (_Workbook)excel.Workbooks.Open(fileName, Type.Missing, true, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing);
                _Worksheet sheet = (_Worksheet)workbook.ActiveSheet;
                object used = sheet.UsedRange;
                int rows = (int)Get(Get(used, "Rows"), "Count");
                object cells = sheet.Cells;

                grid.Rows.Clear();
                for (int r = 2; r <= rows && grid.Rows.Count < MapMaxItems; r++)
                {
                    int index = grid.Rows.Add();
                    int sheetColumn = 1;
                    foreach (DataGridViewColumn column in grid.Columns)
                    {
                        if (column is DataGridViewButtonColumn)
                            continue;
                        object value = Get(Get(cells, "Item", r, sheetColumn++), "Value2");
                        grid.Rows[index].Cells[column.Index].Value = value == null ? null : value.ToString();
                    }
                }
                workbook.Close(false, Type.Missing, Type.Missing);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to load " + fileName + ": " + ex.Message, "Spreadsheet");
                return false;
            }
            finally
            {
                excel.Quit();
            }
        }

        private static _Application StartExcel()
        {
            Type excelType = Type.GetTypeFromProgID("Excel.Application");
            if (excelType == null)
            {
                MessageBox.Show("The spreadsheet program is not available on this computer.", "Spreadsheet");
                return null;
            }
            return (_Application)Activator.CreateInstance(excelType);
        }

        private static object Get(object target, string name, params object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, args);
        }

        private static void SetCell(object cells, int row, int column, string value)
        {
            object cell = Get(cells, "Item", row, column);
            cell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, cell, new object[] { value });
        }
    }
}
