/*
 * Provides static helpers that turn key columns and values into DataTable.Select filter strings
 * and row identifiers. The import session uses GetKeyValue to read key values from a row or a
 * value array, MakeIdentifier to pair them with the table's index, and MakeSelectByColumns to look
 * up matching rows.
 */
namespace ZalveLia.Acf.DataImport
{
    using System.Data;

    public class AcfDataLocalization
    {
        /// <summary>
        /// Builds an equality filter joined with " and ", skipping DBNull values; each value is
        /// converted to text and quoted, with single quotes doubled. For columns Name and Code with
        /// values O'Hara and 5, the result is Name='O''Hara' and Code='5'. Callers treat an empty
        /// result as no match.
        /// </summary>
        public static string MakeSelectByColumns(DataColumn[] columns, object[] rowValues, bool isIdentity)
        {
            string selectString = string.Empty;

            // With a single int identity column, a value of 0 is left out, so that key alone
            // produces an empty filter.
            bool removeZeroKeyOption = ((columns.Length == 1) && (columns[0].DataType == typeof (int))) && isIdentity;

            int i = 0;

            foreach (DataColumn column in columns)
            {
                if (rowValues[i] != System.DBNull.Value)
                {
                    if (!(removeZeroKeyOption && (int) rowValues[i] == 0))
                    {
                        if (selectString != string.Empty)
                        {
                            selectString += " and ";
                        }

                        selectString += column.ColumnName + "='" + System.Convert.ToString(rowValues[i]).Replace("'", "''") + "'";
                        i++;
                    }
                }
            }

            return selectString;
        }

        /// <summary>
        /// Throws for a table without constraint metadata; the identifier is the table's index in
        /// its DataSet plus the primary key values.
        /// </summary>
        public static AcfDataTableRowIdentifier MakeIdentifier(DataRow row)
        {
            DataTable table = row.Table;
            DataSet dataset = table.DataSet;

            var dataConstraintSource = table as IAcfDataConstraintSource;
            if (dataConstraintSource == null)
            {
                throw new System.ArgumentException("The specified row is invalid", "row");
            }
            
            object[] rows = AcfDataLocalization.GetKeyValue(row, dataConstraintSource.PrimaryKeyConstraint.Columns);
            return new AcfDataTableRowIdentifier(dataset.Tables.IndexOf(table), rows);
        }

        public static object[] GetKeyValue(DataRow row, DataColumn[] columns)
        {
            var key = new object[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                key[i] = row[columns[i]];
            }
            return key;
        }

        /// <summary>
        /// rowValues must follow the column order of each column's own table, since positions come
        /// from that table.
        /// </summary>
        public static object[] GetKeyValue(object[] rowValues, DataColumn[] columns)
        {
            var key = new object[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                int index = columns[i].Table.Columns.IndexOf(columns[i]);
                key[i] = rowValues[index];
            }
            return key;
        }
    }
}
