/*
 * Wraps a Jet OLE DB connection to a database file and moves a typed DataSet between the file and
 * memory. FillDataSet builds one SELECT adapter per table, keyed by the upper-cased table name,
 * and fills every table. UpdateDataSet writes back only rows of the Symbols, I/O Symbols and
 * Project tables, and only the columns listed in _columnsToUpdate, using commands built from each
 * table's key. Callers must open Connection, call FillDataSet before UpdateDataSet and finish with
 * Close. The transaction field is set only while UpdateDataSet runs, and UpdateTable attaches it
 * to each command before use.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#endregion

namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.DataAccess
{
    public class DataBaseConnection
    {
        #region Nested Constructs

        /// <summary>
        /// Connection string keywords for the Jet provider.
        /// </summary>
        private const string JetOledbDatabasePassword = "Jet OLEDB:Database Password";

        private const string UserId = "User Id";

        private const string DataSource = "Data Source";

        private const string Provider = "Provider";

        private const string Admin = "admin";

        private const string MicrosoftJetOledb = "Microsoft.Jet.OLEDB.4.0";

        #endregion

        #region Constants and Fields

        /// <summary>
        /// Compared case-sensitively with DataTable.TableName. Only these tables get update and
        /// delete commands and are written back.
        /// </summary>
        private readonly List<string> _tablesToUpdate = new List<string> { "Symbols", "I/O Symbols", "Project" };

        /// <summary>
        /// Only these non-key columns appear in the SET clause. Changes to any other column are
        /// never written.
        /// </summary>
        private readonly List<string> _columnsToUpdate = new List<string> { "Wiring", "RefSymbols", "IsComplexMember", "ComplexWiring" };

        private OleDbTransaction _transaction;

        #region Private Fields

        /// <summary>
        /// Filled by GenerateAdapters during FillDataSet, so UpdateDataSet before FillDataSet finds
        /// no adapters.
        /// </summary>
        private Hashtable _tableAdaptors;

        #endregion

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Builds the connection string but does not open the connection. The user is fixed to
        /// "admin", and the password keyword is added only when non-empty. With PersistSecurityInfo
        /// false, the password is not returned from ConnectionString once the connection is open.
        /// </summary>
        public DataBaseConnection(string mdbPath, string dataBasePassword)
        {
            var builder = new OleDbConnectionStringBuilder
            {
                [Provider] = MicrosoftJetOledb,
                [DataSource] = mdbPath,
                [UserId] = Admin
            };

            if (!String.IsNullOrEmpty(dataBasePassword))
            {
                builder[JetOledbDatabasePassword] = dataBasePassword;
            }

            builder.PersistSecurityInfo = false;
            Connection = new OleDbConnection(builder.ConnectionString);
        }

        #endregion

        #region Public Properties

        #region Public Properties

        public OleDbConnection Connection { get; private set; }

        #endregion

        #endregion

        #region Public Methods

        #region Public Methods

        /// <summary>
        /// Needs an open Connection for BeginTransaction. Tables are processed in data set order
        /// inside one transaction. Any failure rolls back every table and rethrows, and the
        /// transaction is disposed and cleared either way.
        /// </summary>
        public void UpdateDataSet(DataSet ds)
        {
            _transaction = Connection.BeginTransaction();

            try
            {
                foreach (DataTable table in ds.Tables)
                {
                    if (this._tablesToUpdate.Contains(table.TableName))
                    {
                        UpdateTable(table);
                    }
                }

                _transaction.Commit();
            }
            catch (Exception)
            {
                _transaction.Rollback();
                throw;
            }
            finally
            {
                _transaction.Dispose();
                _transaction = null;
            }
        }

        /// <summary>
        /// Constraints are switched off so tables can be filled one by one without failing on keys
        /// or relations. A failure in any table is rethrown with that table's name in the message.
        /// </summary>
        public void FillDataSet(DataSet ds)
        {
            ds.EnforceConstraints = false;
            GenerateAdapters(ds);
          
                foreach (DataTable table in ds.Tables)
                {
                    try
                    {
                        var key = MakeTableKey(table.TableName);
                        var adapter = _tableAdaptors[key] as OleDbDataAdapter;
                        if (adapter != null)
                        {
                            adapter.Fill(table);
                        }
                    }
                    catch (Exception exc)
                    {
                        throw new Exception( string.Format("Unhandled exception occurred during the filling of table {0}.", table.TableName), exc);
                    }
                }
           
        }

        #endregion

        #endregion

        #region Methods

        #region Private Methods

        #region Private Methods

        #region Private Methods

        private void GenerateAdapters(DataSet ds)
        {
            var count = ds.Tables.Count;
            // Capacity is twice the table count, enough for one adapter per table.
            _tableAdaptors = new Hashtable(count * 2);

            foreach (DataTable table in ds.Tables)
            {
                string key = MakeTableKey(table.TableName);
                OleDbDataAdapter adapter = GenerateAdapter(table);
                if (adapter != null)
                {
                    _tableAdaptors.Add(key, adapter);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps the CLR type name to an OleDbType. Strings with MaxLength -1 (no limit) or 256 and
        /// up map to LongVarWChar, so 255 maps to VarWChar. Any other type, such as DateTime,
        /// throws DataException, which stops command generation for that table.
        /// </summary>
        private static OleDbType GetColumnDataType(DataColumn column)
        {
            string name = column.DataType.Name;
            int maxLength = column.MaxLength;
            switch (name)
            {
                case "Boolean":
                    return OleDbType.Boolean;
                case "Int32":
                    return OleDbType.Integer;
                case "Int64":
                    return OleDbType.BigInt;
                case "String":
                    return (maxLength == -1) || (256 <= maxLength) ? OleDbType.LongVarWChar : OleDbType.VarWChar;
            }

            throw new DataException("column.DataType=" + name);
        }

        #endregion

        #region Private Methods

        [SuppressMessage("Microsoft.Security", "CA2100")]
        public OleDbDataAdapter GenerateAdapter(DataTable table)
        {
            var sSelect = string.Empty;
            var columns = new List<string>();
            foreach (DataColumn column in table.Columns)
            {
                columns.Add("[" + column.ColumnName + "]");
            }

            var selectFields = string.Join(",", columns.ToArray());
            sSelect = "SELECT " + selectFields + " FROM [" + table.TableName + "]";

            var da = new OleDbDataAdapter(sSelect, Connection);
            if (this._tablesToUpdate.Contains(table.TableName))
            {
                da.DeleteCommand = GenerateDeleteCommand(table);
                da.UpdateCommand = GenerateUpdateCommand(table);
            }

            return da;
        }

        #endregion

        #region Private Methods

        [SuppressMessage("Microsoft.Security", "CA2100")]
        private OleDbCommand GenerateUpdateCommand(DataTable table)
        {
            HashSet<DataColumn> primaryKeyColumns = GetPrimaryKeyColumns(table);

            if ((primaryKeyColumns.Count == 0) && table.TableName.Equals("I/O Symbols"))
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (column.ColumnName.Equals("RefDevice") || column.ColumnName.Equals("RefInstance") || column.ColumnName.Equals("Order"))
                    {
                        primaryKeyColumns.Add(column);
                    }
                }
            }

            if (primaryKeyColumns.Count == 0)
            {
                return null;
            }

            // At generation time _transaction is null, because this runs from FillDataSet.
            // UpdateTable assigns the real transaction later.
            var command = new OleDbCommand
            {
                Connection = Connection,
                Transaction = _transaction
            };
            var updatingFields = new List<string>();
            foreach (DataColumn column in table.Columns)
            {
                if (!primaryKeyColumns.Contains(column))
                {
                    if (this._columnsToUpdate.Contains(column.ColumnName))
                    {
                        updatingFields.Add("[" + column.ColumnName + "]=?");
                        command.Parameters.Add(column.ColumnName, GetColumnDataType(column), column.MaxLength, column.ColumnName);
                    }
                }
            }

            var primaryKeyIndices = new List<string>();
            foreach (DataColumn primaryKeyColumn in primaryKeyColumns)
            {
                primaryKeyIndices.Add("([" + primaryKeyColumn.ColumnName + "]=?)");
                OleDbParameter dbp = command.Parameters.Add(primaryKeyColumn.ColumnName, GetColumnDataType(primaryKeyColumn),
                                                            primaryKeyColumn.MaxLength, primaryKeyColumn.ColumnName);
                dbp.SourceVersion = DataRowVersion.Original;
            }

            command.CommandText = string.Format("UPDATE [{0}] SET {1} WHERE {2}", table.TableName,
                                                string.Join(", ", updatingFields.ToArray()), string.Join(" AND ", primaryKeyIndices.ToArray()));
            return command;
        }

        /// <summary>
        /// Copies the key into a new set, so the I/O Symbols fallback can add columns without
        /// changing the table's PrimaryKey.
        /// </summary>
        private static HashSet<DataColumn> GetPrimaryKeyColumns(DataTable table)
        {
            var primaryKeyColumns = new HashSet<DataColumn>();
            foreach (DataColumn primaryKeyColumn in table.PrimaryKey)
            {
                primaryKeyColumns.Add(primaryKeyColumn);
            }

            return primaryKeyColumns;
        }

        #endregion

        #region Private Methods

        [SuppressMessage("Microsoft.Security", "CA2100")]
        private OleDbCommand GenerateDeleteCommand(DataTable table)
        {
            HashSet<DataColumn> primaryKeyColumns = GetPrimaryKeyColumns(table);
            if (primaryKeyColumns.Count == 0)
            {
                return null;
            }

            var command = new OleDbCommand();
            command.Connection = Connection;
            command.Transaction = _transaction;
            var whereExpressions = new List<string>();
            foreach (DataColumn column in primaryKeyColumns)
            {
                whereExpressions.Add("([" + column.ColumnName + "]=?)");
                OleDbParameter dbp = command.Parameters.Add(column.ColumnName, GetColumnDataType(column), column.MaxLength, column.ColumnName);
                dbp.SourceVersion = DataRowVersion.Original;
            }

            command.CommandText = string.Format("DELETE FROM [{0}] WHERE {1}", table.TableName, string.Join(" AND ", whereExpressions.ToArray()));
            return command;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends rows one at a time. Before each call, the transaction is put on the command that
        /// row needs, either update for Modified or delete for Deleted.
        /// </summary>
        private void UpdateTable(DataTable table)
        {
            IEnumerable<DataRow> rows = GetFilteredRows(table.Rows);

            foreach (DataRow row in rows)
            {
                var key = MakeTableKey(table.TableName);
                var adapter = (OleDbDataAdapter)_tableAdaptors[key];
                if (row.RowState == DataRowState.Modified)
                {
                    adapter.UpdateCommand.Transaction = _transaction;
                }
                else if (row.RowState == DataRowState.Deleted)
                {
                    adapter.DeleteCommand.Transaction = _transaction;
                }
                adapter.Update(new[] { row });
            }
        }

        private static IEnumerable<DataRow> GetFilteredRows(IEnumerable rows)
        {
            // Materialised with ToList because adapter.Update accepts changes. Deleted rows then
            // leave table.Rows, which would break live enumeration of that collection.
            return rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Unchanged && row.RowState != DataRowState.Detached).ToList();
        }

        #endregion

        #region Private Methods

        private static string MakeTableKey(string tableName)
        {
            // Upper-casing makes lookups ignore case, for example "I/O Symbols" becomes "[T:I/O
            // SYMBOLS]".
            return "[T:" + tableName.ToUpper() + "]";
        }

        #endregion

        #endregion

        #region Methods

        #region Public Methods

        #region Public Methods

        /// <summary>
        /// Closes an open or broken connection and leaves a closed one as is. It throws while
        /// connecting, executing or fetching, without disposing. Otherwise it disposes the
        /// connection and sets it to null, so later calls do nothing and the object cannot be
        /// reused.
        /// </summary>
        public void Close()
        {
            if (Connection != null)
            {
                ConnectionState state = Connection.State;
                switch (state)
                {
                    case ConnectionState.Open:
                    case ConnectionState.Broken:
                        Connection.Close();
                        break;
                    case ConnectionState.Connecting:
                    case ConnectionState.Executing:
                    case ConnectionState.Fetching:
                        throw new InvalidOperationException(state.ToString());
                    case ConnectionState.Closed:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                Connection.Dispose();
                Connection = null;
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
