/*
 * Reads and writes a DataSet against a database file over OLE DB. Open builds the connection,
 * either from a file with the shared static password or from a library's active path with its
 * decrypted password. Fill builds one adapter per table on first use, keyed by MakeTableKey, and
 * fills the tables in the order given by DataTableSorting, where a table's referenced tables are
 * visited before it. Update reuses those adapters inside one transaction and writes only changed
 * rows. Rows whose integer key changed are handled by swapping stored contents, and OnRowUpdate
 * replaces inserted identity keys with the table's maximum key and pushes that value into child
 * rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.DataAccess
{
	/// <summary>
	/// Owns one OLE DB connection plus the adapters built for it. Dispose closes both.
	/// </summary>
	public class DBConnection
		: IDisposable
	{
		/// <summary>
		/// Static, so Open calls on all instances are serialized. Close and the update methods do
		/// not take this lock.
		/// </summary>
		private static readonly object dbLock = new object();

		private OleDbConnection _mdb;
        /// <summary>
        /// Keys come from MakeTableKey and values are upper-case column names. Listed columns are
        /// left out of every UPDATE SET list, full-row and single-field alike, but they are still
        /// written by INSERT.
        /// </summary>
        private Dictionary<string, List<string>> _excludedTableDataColumnUpdate = new Dictionary<string, List<string>>();

		/// <summary>
		/// Shared by every instance and read only by Open(FileInfo). When it is null or empty, no
		/// password entry is added to the connection string.
		/// </summary>
		public static string _dataBasePassword = null;
		/// <summary>
		/// Maps MakeTableKey keys to OleDbDataAdapter. It stays null until the first Fill or Update
		/// builds it. Close disposes it and sets it back to null, so the next Fill or Update
		/// rebuilds it.
		/// </summary>
		private Hashtable _tableAdaptors;
		/// <summary>
		/// Non-null only while Update, UpdateRowOnly or UpdateFieldOnly runs. Commands generated
		/// during that time are bound to it, and so is the MAX query in OnRowUpdate, which lets
		/// that query see the row just inserted.
		/// </summary>
		private OleDbTransaction _transaction;
		/// <summary>
		/// Caches each parent table's child tables for DeferCascadeUpdate. Update clears it when it
		/// finishes; the single-row updates do not.
		/// </summary>
		private readonly Dictionary<DataTable, DataTable[]> _childrenTablesCache = new Dictionary<DataTable, DataTable[]>();

		public OleDbConnection Mdb
		{
			get { return _mdb; }
		}

		public DBConnection()
		{
			_mdb = null;
			_tableAdaptors = null;


            // For example, "Resources" becomes "[T:RESOURCES]", so NUMVERSIONCOMPIL in that table
            // is never part of an UPDATE SET list.
            _excludedTableDataColumnUpdate.Add(MakeTableKey("Resources"), new List<string>() { "NUMVERSIONCOMPIL" });
        }
        



        /// <summary>
        /// Opens at once. A missing file raises FileNotFoundException after it has been logged.
        /// </summary>
        public DBConnection(FileInfo projectFile)
            : this()
        {
            Open(projectFile);
        }

        /// <summary>
        /// Opens at once through the library's password. A failed open raises
        /// InvalidOperationException.
        /// </summary>
        public DBConnection(Isa5Library library)
            : this()
        {
            Open(library);
        }

        public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Closes any current connection first, so calling this again replaces the connection.
		/// Exceptions are logged and rethrown.
		/// </summary>
		public void Open(FileInfo projectFile)
		{
			try
			{
				lock (dbLock)
				{
					if (!projectFile.Exists)
						throw new FileNotFoundException(projectFile.FullName);

					Close();

					OleDbConnectionStringBuilder connection = new OleDbConnectionStringBuilder();
					connection["Provider"] = "Microsoft.Jet.OLEDB.4.0";
					connection["Data Source"] = projectFile.FullName;
					connection["User Id"] = "admin";
					if( !string.IsNullOrEmpty( _dataBasePassword ) )
						connection["Jet OLEDB:Database Password"] = _dataBasePassword;
					// With this false, the opened connection's ConnectionString no longer exposes
					// the password.
					connection.PersistSecurityInfo = false;

					_mdb = new OleDbConnection(connection.ConnectionString);
					_mdb.Open();
				}
			}
			catch (Exception e)
			{
				Isa5Logger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Uses the library's active file path and decrypts its stored password. When OpenPassword
		/// returns false, this becomes an InvalidOperationException carrying the path.
		/// </summary>
		public void Open(Isa5Library library)
		{
			try
			{
				lock (dbLock)
				{
					FileSystemInfo projectFile = library.GetFileSystemPath(AcfFileSystemBindingKind.Active);
					if (!projectFile.Exists)
						throw new FileNotFoundException(projectFile.FullName);

					if (!OpenPassword(projectFile, Isa5PasswordEncryption.DecryptPassword(library.Password.ToCharArray())))
						throw new InvalidOperationException(projectFile.FullName);
				}
			}
			catch (Exception e)
			{
				Isa5Logger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Always sets the password key, even when the password is empty. Only an OleDbException is
		/// turned into false; any other exception propagates.
		/// </summary>
		private bool OpenPassword(FileSystemInfo projectFile, string password)
		{
			try
			{
				Close();

				OleDbConnectionStringBuilder connection = new OleDbConnectionStringBuilder();
				connection["Provider"] = "Microsoft.Jet.OLEDB.4.0";
				connection["Data Source"] = projectFile.FullName;
				connection["User Id"] = "admin";

                connection["Jet OLEDB:Database Password"] = password;
                
				connection.PersistSecurityInfo = false;

				_mdb = new OleDbConnection(connection.ConnectionString);
				_mdb.Open();

				return true;
			}
			catch (OleDbException)
			{
				return false;
			}
		}

        /// <summary>
        /// A connection that is still connecting, executing or fetching makes this throw, and then
        /// neither the connection nor the adapters are released. A Closed connection skips straight
        /// to Dispose.
        /// </summary>
        public void Close()
        {
            try
            {
                if (_mdb != null)
                {
                    ConnectionState state = _mdb.State;
                    switch (state)
                    {
                        case ConnectionState.Connecting:
                        case ConnectionState.Executing:
                        case ConnectionState.Fetching:
                            throw new InvalidOperationException( state.ToString());
                        case ConnectionState.Broken:
                        case ConnectionState.Open:
                            _mdb.Close();
                            break;
                    }

                    _mdb.Dispose();
                    _mdb = null;
                }

                if (_tableAdaptors != null)
                {
                    foreach (OleDbDataAdapter adapter in _tableAdaptors.Values)
                    {
                        adapter.Dispose();
                    }
                    _tableAdaptors = null;
                }
            }
            catch (Exception e)
            {
                Isa5Logger.Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Upper-casing makes lookups ignore the case of table names, so "resources" and
        /// "Resources" both give "[T:RESOURCES]".
        /// </summary>
        private static string MakeTableKey( string tableName)
        {
            return "[T:" + tableName.ToUpper() + "]";
        }

        /// <summary>
        /// One cell, a row and a column, collected by DeferCascadeUpdate and rewritten later by
        /// CascadeUpdate.
        /// </summary>
        public class DataFieldAccess
        {
            public readonly DataRow Row;
            public readonly DataColumn Column;

            public DataFieldAccess(DataRow row, DataColumn column)
            {
                Row = row;
                Column = column;
            }
        }

        /// <summary>
        /// Handles RowUpdated and acts only on successful inserts into tables whose constraint
        /// source has a single identity key column. It reads that column's MAX as the value the
        /// insert produced. Example: a row inserted with temporary key -1 into a table whose MAX is
        /// now 57 collects its children holding -1, takes key 57, and those children are then set
        /// to 57.
        /// </summary>
        private void OnRowUpdate(object sender, OleDbRowUpdatedEventArgs e)
		{
			if (e.StatementType != StatementType.Insert)
				return;

			if (e.Status == UpdateStatus.ErrorsOccurred)
				return;

			DataRow row = e.Row;
			DataTable table = row.Table;
			OleDbConnection connection = e.Command.Connection;

			IAcfDataConstraintSource constraintSource = table as IAcfDataConstraintSource;
			if (constraintSource == null || !constraintSource.PrimaryKeyConstraint.IsIdentity || constraintSource.PrimaryKeyConstraint.Columns.Length != 1)
				return;

			DataColumn primaryKey = constraintSource.PrimaryKeyConstraint.Columns[0];
			using (OleDbCommand command = connection.CreateCommand())
			{
				command.Transaction = _transaction;
				command.CommandText = @"Select MAX(" + primaryKey.ColumnName + ") FROM [" + table.TableName + "]";
				object identity = command.ExecuteScalar();

				// This must run before the key is overwritten, because child rows are matched
				// against the old key value passed here.
				var references = DeferCascadeUpdate(constraintSource.PrimaryKeyConstraint, row, row[primaryKey]);

				row[primaryKey] = identity;
				// Makes the new key the row's original version, so the row does not look modified
				// because of the key change.
				row.AcceptChanges();

				// Only the in-memory child cells change here. They reach the database when their
				// own table's rows are written.
				CascadeUpdate(references, identity);

				UpdatePersistIdIfRequired(row);
			}
		}

		/// <summary>
		/// Refreshes the persist id only for rows that implement IIsa5PersistIdProvider; other rows
		/// are left alone.
		/// </summary>
		private static void UpdatePersistIdIfRequired(DataRow row)
		{
			IIsa5PersistIdProvider persistId = row as IIsa5PersistIdProvider;
			if (persistId == null)
				return;
			persistId.UpdatePersistId();
		}

		/// <summary>
		/// Collects the cells without changing them. For each child row it keeps the foreign keys
		/// that point at this primary key, whose Condition accepts the child's values, and whose
		/// first column equals the old key. Only the first column is compared, which matches the
		/// single-column keys OnRowUpdate requires.
		/// </summary>
		private IEnumerable<DataFieldAccess> DeferCascadeUpdate(AcfDataPrimaryKeyConstraint primaryKey, DataRow parentRow, object primaryKeyValue)
		{
			var fields = new List<DataFieldAccess>();

			DataTable parentTable = primaryKey.Table;
			DataTable[] childTables;
			if (!_childrenTablesCache.TryGetValue(parentTable, out childTables))
			{
				childTables = AcfDataRelationship.GetChildrenTables(parentTable);
				_childrenTablesCache[parentTable] = childTables;
			}
			
			var childRows = AcfDataRelationship.GetChildrenRows(childTables, parentRow);
			foreach (DataRow childRow in childRows)
			{
				IAcfDataConstraintSource constraintSource = childRow.Table as IAcfDataConstraintSource;
				if (constraintSource == null)
					continue;
				
				AcfDataForeignKeyConstraint[] childForeignKeys = constraintSource.ForeignKeyConstraints;
				var filteredChildForeignKeys = from childForeignKey in childForeignKeys
											   where childForeignKey.Foreign.Equals(primaryKey)
											   select childForeignKey;
				foreach (AcfDataForeignKeyConstraint foreignKey in filteredChildForeignKeys)
				{
					if (foreignKey.Condition(childRow.ItemArray) == false)
						continue;

					object foreignColumnValue = childRow[foreignKey.Columns.First()];
					if (!foreignColumnValue.Equals(primaryKeyValue))
						continue;

					fields.Add(new DataFieldAccess(childRow, foreignKey.Columns.First()));
				}
			}

			return fields;
		}

		/// <summary>
		/// Cells that already hold the new value are not assigned again.
		/// </summary>
		private static void CascadeUpdate(IEnumerable<DataFieldAccess> fields, object primaryKeyValue)
		{
			foreach (DataFieldAccess field in fields)
			{
				if (!field.Row[field.Column].Equals(primaryKeyValue))
					field.Row[field.Column] = primaryKeyValue;
			}
		}



		/// <summary>
		/// Maps a column's CLR type name to an OleDbType. A string maps to VarWChar when MaxLength
		/// is below 256, so 255 and the unlimited -1 both give VarWChar, while 300 gives
		/// LongVarWChar. Every listed type sets the result, and any other type throws a
		/// DataException naming it.
		/// </summary>
		private static OleDbType GetDataType(DataColumn column)
		{
			string type = column.DataType.Name;
			int size = column.MaxLength;
			OleDbType result = OleDbType.VarChar;

			switch (type)
			{
				case "Boolean":
					result = OleDbType.Boolean;
					break;
				case "Byte":
					result = OleDbType.UnsignedTinyInt;
					break;
				case "Char":
					result = OleDbType.Char;
					break;
				case "DateTime":
					result = OleDbType.Date;
					break;
				case "Decimal":
					result = OleDbType.Decimal;
					break;
				case "Double":
					result = OleDbType.Double;
					break;
				case "Int16":
					result = OleDbType.SmallInt;
					break;
				case "Int32":
					result = OleDbType.Integer;
					break;
				case "Int64":
					result = OleDbType.BigInt;
					break;
				case "SByte":
					result = OleDbType.TinyInt;
					break;
				case "Single":
					result = OleDbType.Single;
					break;
				case "UInt16":
					result = OleDbType.UnsignedSmallInt;
					break;
				case "UInt32":
					result = OleDbType.UnsignedInt;
					break;
				case "UInt64":
					result = OleDbType.UnsignedBigInt;
					break;
				case "String":
					result = size < 256 ? OleDbType.VarWChar : OleDbType.LongVarWChar;
					break;
				case "Guid":
					result = OleDbType.Guid;
					break;
				case "Byte[]":
					result = OleDbType.VarBinary;
					break;
				default:
					throw new DataException("column.DataType=" + type);
			}

			return result;
		}

		/// <summary>
		/// Returns null for a table without a primary key, so the adapter then has no
		/// UpdateCommand. The '?' parameters are positional, so the SET parameters must be added
		/// before the WHERE ones. Example: columns Id (identity), Name and Value give "UPDATE [T]
		/// SET [Name]=?, [Value]=? WHERE ([Id]=?)".
		/// </summary>
		private OleDbCommand GenerateUpdateCommand(DataTable table)
		{
			HashSet<DataColumn> primaryKeyColumns = GetPrimaryKeyColumns(table);
			if (primaryKeyColumns.Count == 0)
				return null;

			HashSet<DataColumn> identityColumns = GetIdentityColumns(table);

			OleDbCommand command = new OleDbCommand();
			command.Connection = _mdb;
			command.Transaction = _transaction;

			List<string> excludedDataColumnUpdate = null;
			_excludedTableDataColumnUpdate.TryGetValue(MakeTableKey(table.TableName), out excludedDataColumnUpdate);


			List<string> set = new List<string>();
			foreach (DataColumn column in table.Columns)
			{
				if (!identityColumns.Contains(column))
				{
                    if (excludedDataColumnUpdate != null && excludedDataColumnUpdate.Contains(column.ColumnName.ToUpper()))
                        continue;

					set.Add("[" + column.ColumnName + "]=?");
					command.Parameters.Add(column.ColumnName, GetDataType(column), column.MaxLength, column.ColumnName);
				}
			}

			List<string> where = new List<string>();
			foreach (DataColumn pk in primaryKeyColumns)
			{
				where.Add("([" + pk.ColumnName + "]=?)");
				var prm = command.Parameters.Add(pk.ColumnName, GetDataType(pk), pk.MaxLength, pk.ColumnName);
				// The WHERE clause reads the original key, so a row whose key was edited is still
				// located by its stored key.
				prm.SourceVersion = DataRowVersion.Original;
			}

			command.CommandText = string.Format("UPDATE [{0}] SET {1} WHERE {2}", table.TableName,
				string.Join(", ", set.ToArray()),
				string.Join(" AND ", where.ToArray()));

			return command;
		}

		/// <summary>
		/// Matches on the original key values. Returns null when the table has no primary key.
		/// </summary>
		private OleDbCommand GenerateDeleteCommand(DataTable table)
		{
			HashSet<DataColumn> primaryKeyColumns = GetPrimaryKeyColumns(table);
			if (primaryKeyColumns.Count == 0)
				return null;

			OleDbCommand command = new OleDbCommand();
			command.Connection = _mdb;
			command.Transaction = _transaction;

			List<string> where = new List<string>();
			foreach (DataColumn pk in primaryKeyColumns)
			{
				where.Add("([" + pk.ColumnName + "]=?)");
				OleDbParameter param = command.Parameters.Add(pk.ColumnName, GetDataType(pk), pk.MaxLength, pk.ColumnName);
				param.SourceVersion = DataRowVersion.Original;
			}

			command.CommandText = string.Format("DELETE FROM [{0}] WHERE {1}", table.TableName,
				string.Join(" AND ", where.ToArray()));

			return command;
		}

		/// <summary>
		/// Leaves out only an auto-increment key column, since the database assigns it. Every other
		/// column, including non-identity keys, is inserted. The command is built even for tables
		/// without a key.
		/// </summary>
		private OleDbCommand GenerateInsertCommand(DataTable table)
		{
			HashSet<DataColumn> primaryKeyColumns = GetPrimaryKeyColumns(table);
			DataColumn identity = primaryKeyColumns.FirstOrDefault(column => column.AutoIncrement);

			OleDbCommand command = new OleDbCommand();
			command.Connection = _mdb;
			command.Transaction = _transaction;

			List<string> columns = new List<string>();
			List<string> values = new List<string>();
			foreach (DataColumn column in table.Columns)
			{
				if (column == identity)
					continue;

				columns.Add("[" + column.ColumnName + "]");
				values.Add("?");
				command.Parameters.Add(column.ColumnName, GetDataType(column), column.MaxLength, column.ColumnName);
			}

			command.CommandText = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", table.TableName,
				string.Join(", ", columns.ToArray()),
				string.Join(", ", values.ToArray()));

			return command;
		}

		/// <summary>
		/// Prefers the constraint source's primary key constraint over DataTable.PrimaryKey.
		/// </summary>
		private HashSet<DataColumn> GetPrimaryKeyColumns(DataTable table)
		{
			HashSet<DataColumn> primaryKeyColumns = new HashSet<DataColumn>();
			IAcfDataConstraintSource constraintSource = table as IAcfDataConstraintSource;
			if (constraintSource != null)
			{
				foreach (DataColumn column in constraintSource.PrimaryKeyConstraint.Columns)
				{
					primaryKeyColumns.Add(column);
				}
			}
			else
			{
				foreach (DataColumn column in table.PrimaryKey)
				{
					primaryKeyColumns.Add(column);
				}
			}
			return primaryKeyColumns;
		}

		/// <summary>
		/// For a constraint source, key columns count only when the constraint is marked identity.
		/// For a plain table, every PrimaryKey column counts, so those columns never appear in an
		/// UPDATE SET list.
		/// </summary>
		private HashSet<DataColumn> GetIdentityColumns(DataTable table)
		{
			HashSet<DataColumn> identityColumns = new HashSet<DataColumn>();
			IAcfDataConstraintSource constraintSource = table as IAcfDataConstraintSource;
			if (constraintSource != null)
			{
				foreach (DataColumn column in constraintSource.PrimaryKeyConstraint.Columns)
				{
					if (constraintSource.PrimaryKeyConstraint.IsIdentity)
						identityColumns.Add(column);
				}
			}
			else
			{
				foreach (DataColumn column in table.PrimaryKey)
				{
					identityColumns.Add(column);
				}
			}
			return identityColumns;
		}

		/// <summary>
		/// The select text comes from DBCommands.Identities when the table name is listed there.
		/// Otherwise it selects every column, in column order.
		/// </summary>
		public OleDbDataAdapter GenerateAdapter(DataTable table)
		{
			string query = string.Empty;

			if (DBCommands.Identities.ContainsKey(table.TableName))
			{
				query = DBCommands.Identities[table.TableName];
			}
			else
			{
				List<string> columns = new List<string>();
				foreach (DataColumn column in table.Columns)
				{
					columns.Add("[" + column.ColumnName + "]");
				}
				string columnSelection = string.Join(",", columns.ToArray());
				query = "SELECT " + columnSelection + " FROM [" + table.TableName + "]";
			}

			return new OleDbDataAdapter(query, _mdb)
			{
				InsertCommand = GenerateInsertCommand(table),
				DeleteCommand = GenerateDeleteCommand(table),
				UpdateCommand = GenerateUpdateCommand(table),
			};
		}

		/// <summary>
		/// AcceptChangesDuringUpdate is false, so the row keeps its pending changes after the
		/// single column has been written.
		/// </summary>
		private OleDbDataAdapter GenerateFieldAdapter(DataRow row, string columnName)
		{
			string tableName = row.Table.TableName;
			string query = "SELECT " + columnName + " FROM [" + tableName + "]";
			return new OleDbDataAdapter(query, _mdb)
			{
				InsertCommand = GenerateInsertCommand(row.Table),
				DeleteCommand = GenerateDeleteCommand(row.Table),
				UpdateCommand = GenerateFieldUpdateCommand(row.Table, columnName),
				AcceptChangesDuringUpdate = false,
			};
		}

		/// <summary>
		/// The SET list holds at most the one column whose name equals columnName exactly, and none
		/// when that column is in the excluded list.
		/// </summary>
		private OleDbCommand GenerateFieldUpdateCommand(DataTable table, string columnName)
		{
			HashSet<DataColumn> primaryKeyColumns = GetPrimaryKeyColumns(table);
			if (primaryKeyColumns.Count == 0)
				return null;

			OleDbCommand command = new OleDbCommand();
			command.Connection = _mdb;
			command.Transaction = _transaction;


			List<string> excludedDataColumnUpdate = null;
			_excludedTableDataColumnUpdate.TryGetValue(MakeTableKey(table.TableName), out excludedDataColumnUpdate);

			List<string> set = new List<string>();
			foreach (DataColumn column in table.Columns.Cast<DataColumn>().Where(column => column.ColumnName.Equals(columnName)).Where(column => excludedDataColumnUpdate == null
				|| !excludedDataColumnUpdate.Contains(column.ColumnName.ToUpper()) ))
			{
				set.Add("[" + columnName + "]=?");
				command.Parameters.Add(column.ColumnName, GetDataType(column), column.MaxLength, column.ColumnName);
			}

			List<string> where = new List<string>();
			foreach (DataColumn pk in primaryKeyColumns)
			{
				where.Add("([" + pk.ColumnName + "]=?)");
				var prm = command.Parameters.Add(pk.ColumnName, GetDataType(pk), pk.MaxLength, pk.ColumnName);
				prm.SourceVersion = DataRowVersion.Original;
			}

			command.CommandText = string.Format("UPDATE [{0}] SET {1} WHERE {2}", table.TableName,
				string.Join(", ", set.ToArray()),
				string.Join(" AND ", where.ToArray()));

			return command;
		}

		/// <summary>
		/// Adapters are built only when none exist, and each is subscribed to OnRowUpdate. Adapters
		/// built earlier, for example by Fill, have the current transaction attached instead.
		/// Tables are then either filled or updated in sorted order. Only tables returned by
		/// DataTableSorting get an adapter or take part.
		/// </summary>
		private void FillOrUpdate(DataSet ds, bool isFillAdapters, bool isFillDS, bool isUpdateDB)
		{
			DataTableSorting sorting = new DataTableSorting();
			var tables = sorting.SortTables(ds);

			if (isFillAdapters && _tableAdaptors == null)
			{
				int size = ds.Tables.Count;
				_tableAdaptors = new Hashtable(size * 2);

				foreach (DataTable table in tables)
				{
					string tableKey = MakeTableKey(table.TableName);

					OleDbDataAdapter adapter = GenerateAdapter(table);
					if (adapter != null)
					{
						_tableAdaptors.Add(tableKey, adapter);
						adapter.RowUpdated += OnRowUpdate;
					}
				}
			}
			else if (_tableAdaptors != null && _transaction != null)
			{
				foreach (object value in _tableAdaptors.Values)
				{
					if (value is OleDbDataAdapter)
					{
						((OleDbDataAdapter)value).SelectCommand.Transaction = _transaction;
						((OleDbDataAdapter)value).InsertCommand.Transaction = _transaction;
						((OleDbDataAdapter)value).UpdateCommand.Transaction = _transaction;
						((OleDbDataAdapter)value).DeleteCommand.Transaction = _transaction;
					}
				}
			}

			if (_tableAdaptors == null)
				return;

			if (isFillDS)
			{
				foreach (DataTable table in tables)
				{
					try
					{
						string tableKey = MakeTableKey(table.TableName);
						OleDbDataAdapter dataAdapter = _tableAdaptors[tableKey] as OleDbDataAdapter;
						if (dataAdapter != null)
						{
							dataAdapter.Fill(table);
						}
					}
					catch (Exception e)
					{
						// Wraps the error so that it names the table that failed to fill.
						throw new Exception(string.Format("Unhandled exception occurred during the filling of table {0}.", table.TableName), e);
					}
				}
			}
			else
			{
				foreach (DataTable table in tables)
				{
					UpdateTable(table);
				}
			}
		}

		/// <summary>
		/// Works on a snapshot of the changed rows, because writing a row changes its state and can
		/// remove deleted rows from the collection. Definition_type rows are ordered first. A row
		/// whose integer key changed is written through a detached copy of its values.
		/// </summary>
		private void UpdateTable(DataTable table)
		{
			List<DataRow> shadowCopy = table is ProjectStructure.Definition_typeDataTable ? CreateFilteredAndOrderedDefinitionTypeRows(table.Rows) : CreateFilteredRows(table.Rows);
            
			foreach (DataRow row in shadowCopy)
			{
				if (IsUpdatingPrimaryKey(row))
				{
					DataRow transitionalRow = table.NewRow();
					transitionalRow.ItemArray = row.ItemArray;
					UpdateRowWithChangingPrimaryKey(table, shadowCopy, transitionalRow, row);
				}
				else
				{
					UpdateRow(row);
				}
			}
		}

		/// <summary>
		/// True only for a Modified row whose first key column is int and whose current value
		/// differs from its original, for example 5 changed to 7.
		/// </summary>
		private static bool IsUpdatingPrimaryKey(DataRow row)
		{
			if (row.RowState != DataRowState.Modified)
				return false;

			if (!row.Table.PrimaryKey.Any())
				return false;
			
			DataColumn primaryKey = row.Table.PrimaryKey.First();
			if (primaryKey.DataType != typeof(int))
				return false;
			
			int originalKey = (int)row[primaryKey, DataRowVersion.Original];
			return (int)row[primaryKey] != (int)originalKey;
		}

		/// <summary>
		/// Keeps added, modified and deleted rows, then orders them so a row with a negative
		/// RefDefType1 comes after the row whose RefDefType equals it.
		/// </summary>
		private static List<DataRow> CreateFilteredAndOrderedDefinitionTypeRows(IEnumerable rows)
		{
			var filteredRows = ( from ProjectStructure.Definition_typeRow row in rows
				where row.RowState != DataRowState.Unchanged && row.RowState != DataRowState.Detached
				select row ).ToList();

			var orderedRows = new List<DataRow>(filteredRows.Count);
			foreach (ProjectStructure.Definition_typeRow definitionTypeRow in filteredRows)
			{
				OrderDefinitionTypeRows( definitionTypeRow, filteredRows, orderedRows );
			}

			return orderedRows;
		}

		/// <summary>
		/// Depth-first: a row already placed is skipped, and the row it refers to is placed first.
		/// Example: A has RefDefType1 -3 and B has RefDefType -3, giving B then A. With no such
		/// row, RefDefType1 is reset to 0, which changes the row itself.
		/// </summary>
		private static void OrderDefinitionTypeRows( ProjectStructure.Definition_typeRow definitionTypeRow, List<ProjectStructure.Definition_typeRow> definitionTypeRows,
			List<DataRow> orderedRows )
		{
			if ( orderedRows.Contains( definitionTypeRow ) )
				return;

			if ( definitionTypeRow.RowState != DataRowState.Deleted && !definitionTypeRow.IsRefDefType1Null() && definitionTypeRow.RefDefType1 < 0 )
			{
				ProjectStructure.Definition_typeRow refDefinitionTypeRow = definitionTypeRows.FirstOrDefault(
					d => d.RowState != DataRowState.Deleted && d.RefDefType == definitionTypeRow.RefDefType1 );
				if ( refDefinitionTypeRow == null )
				{
					definitionTypeRow.RefDefType1 = 0;
				}
				else
				{
					OrderDefinitionTypeRows( refDefinitionTypeRow, definitionTypeRows, orderedRows );
				}
			}
			orderedRows.Add( definitionTypeRow );
		}

		/// <summary>
		/// Keeps Added, Modified and Deleted rows in table order.
		/// </summary>
		private static List<DataRow> CreateFilteredRows(IEnumerable rows)
		{
			List<DataRow> filteredRows = new List<DataRow>();

			foreach (DataRow row in rows)
			{
                if (row.RowState != DataRowState.Unchanged && row.RowState != DataRowState.Detached)
                {
                    filteredRows.Add(row);
                }
            }

			return filteredRows;
		}

		/// <summary>
		/// Contestants are other changed rows whose original key equals the key being written.
		/// Example: row R goes from 5 to 7 while X goes from 7 to 5. The swap sends X's values to
		/// the stored row 5 through R, and R's values to the stored row 7 through X. Contents move
		/// between existing keys instead of two rows claiming the same key.
		/// </summary>
		private void UpdateRowWithChangingPrimaryKey(DataTable rowFactory, List<DataRow> shadowCopy, DataRow transionalRow, DataRow originalRow)
		{
			DataColumn primaryKeyColumn = originalRow.Table.PrimaryKey.First();
			object primaryKeyValue = transionalRow[primaryKeyColumn];
			var contestants = shadowCopy.Where(br => br != originalRow && br.HasVersion(DataRowVersion.Original) &&
				(int)br[primaryKeyColumn, DataRowVersion.Original] == (int)primaryKeyValue);
			if (!contestants.Any())
			{
				UpdateTransitionalRow(transionalRow, originalRow);
				return;
			}

			DataRow casualityRow = contestants.First();
            DataRow communicatingVessel = rowFactory.NewRow();
            DataRow transientRow = rowFactory.NewRow();
			communicatingVessel.ItemArray = transionalRow.ItemArray.ToArray();
			transientRow.ItemArray = casualityRow.ItemArray.ToArray();
			SwapRowValues(communicatingVessel, transientRow);
			UpdateRowWithChangingPrimaryKey(rowFactory, shadowCopy, communicatingVessel, originalRow);
			UpdateTransitionalRow(transientRow, casualityRow);
		}

		/// <summary>
		/// Runs the cached adapter's UpdateCommand directly. Original-version parameters come from
		/// originalRow to locate the stored row, and the others take row's current values.
		/// AcceptChanges then keeps originalRow from being written again. It needs the adapters
		/// built by Update.
		/// </summary>
		private void UpdateTransitionalRow(DataRow row, DataRow originalRow)
		{
			DataTable table = row.Table;
			string tableKey = MakeTableKey(table.TableName);
			OleDbDataAdapter adapter = _tableAdaptors[tableKey] as OleDbDataAdapter;
			OleDbCommand command = adapter.UpdateCommand;
			foreach (OleDbParameter parameter in command.Parameters)
			{
				if (parameter.SourceVersion == DataRowVersion.Original)
				{
					parameter.Value = originalRow[parameter.SourceColumn, parameter.SourceVersion];
				}
				else
				{
					parameter.Value = row[parameter.SourceColumn];
				}
			}
			command.ExecuteNonQuery();
			originalRow.AcceptChanges();
		}

		/// <summary>
		/// Exchanges every column. Both rows must come from the same table, because yRow is indexed
		/// with xRow's columns.
		/// </summary>
		private static void SwapRowValues(DataRow xRow, DataRow yRow)
		{
			foreach (DataColumn column in xRow.Table.Columns)
			{
				object value = xRow[column];
				xRow[column] = yRow[column];
				yRow[column] = value;
			}
		}

		/// <summary>
		/// Writes one column of one row in its own transaction, rolling back on any failure and
		/// always clearing _transaction. The adapter is built fresh and not subscribed to
		/// OnRowUpdate. The connection must be open.
		/// </summary>
		public void UpdateFieldOnly(DataRow row, string columnName)
		{
			_transaction = _mdb.BeginTransaction();
			try
			{
				OleDbDataAdapter adapter = GenerateFieldAdapter(row, columnName);
				UpdateRow(row, adapter);

				_transaction.Commit();
			}
			catch (Exception error)
			{
				_transaction.Rollback();
				throw error;
			}
			finally
			{
				_transaction.Dispose();
				_transaction = null;
			}
		}

		/// <summary>
		/// Uses a fresh adapter subscribed to OnRowUpdate, so an inserted identity key is corrected
		/// and cascaded as in Update. The child-table cache is not cleared here.
		/// </summary>
		public void UpdateRowOnly( DataRow row )
		{
			_transaction = _mdb.BeginTransaction();
			try
			{
				DataTable table = row.Table;
				OleDbDataAdapter adapter = GenerateAdapter( table );
				adapter.RowUpdated += OnRowUpdate;
				UpdateRow( row, adapter );

				_transaction.Commit();
			}
			catch ( Exception error )
			{
				_transaction.Rollback();
				throw error;
			}
			finally
			{
				_transaction.Dispose();
				_transaction = null;
			}
		}

		/// <summary>
		/// For a deleted row, child rows are written first. A child that is not deleted and still
		/// has this row as its current parent raises ConstraintException. Deleted children are
		/// written recursively, and with a specific adapter each child gets a fresh adapter for its
		/// own table. Without an adapter for the table, nothing is written.
		/// </summary>
		private void UpdateRow(DataRow row, OleDbDataAdapter specificAdapter = null)
		{
			DataTable table = row.Table;

			if (row.RowState == DataRowState.Deleted)
			{
				foreach (DataRelation childRelation in table.ChildRelations)
				{
					DataRow[] childRows = row.GetChildRows(childRelation, DataRowVersion.Original);
					foreach (DataRow childRow in childRows)
					{
						if (childRow.RowState != DataRowState.Deleted)
						{
							DataRow parentRow = childRow.GetParentRow(childRelation.RelationName, DataRowVersion.Current);
							if (parentRow == row)
								throw new ConstraintException(string.Format("The row {0} must be tag as deleted.", childRow.ToString()));
						}
						else if (specificAdapter != null)
						{
							UpdateRow(childRow, GenerateAdapter(childRow.Table));
						}
						else
						{
							UpdateRow(childRow);
						}
					}
				}
			}

			string tableKey = MakeTableKey(table.TableName);
			OleDbDataAdapter adapter = specificAdapter ?? _tableAdaptors[tableKey] as OleDbDataAdapter;
			if (adapter == null)
				return;

			// The adapter picks the insert, update or delete command from the row state and raises
			// RowUpdated afterwards. An insert that affects no rows is only logged.
			int rowsAffected = adapter.Update(new [] { row });
			if (rowsAffected == 0 && row.RowState == DataRowState.Added)
			{
				Isa5Logger.Logger.Error(string.Format("The insert command affected 0 row in the table {0}.", table.TableName));
			}
		}
		
		/// <summary>
		/// Builds and keeps the adapters on the first call, then fills each sorted table.
		/// </summary>
		public void Fill(DataSet ds)
		{
			FillOrUpdate(ds, true, true, false);
		}

		/// <summary>
		/// Writes all changed rows in one transaction. Any exception rolls the whole write back and
		/// is rethrown, and the child-table cache is always cleared.
		/// </summary>
		public void Update(DataSet ds)
		{
			_transaction = _mdb.BeginTransaction();
			try
			{
				FillOrUpdate(ds, true, false, true);

				_transaction.Commit();
			}
			catch (Exception error)
			{
				_transaction.Rollback();
				throw error;
			}
			finally
			{
				_transaction.Dispose();
				_transaction = null;
				_childrenTablesCache.Clear();
			}
		}

		/// <summary>
		/// Orders tables for filling and writing, from tables without foreign keys out to their
		/// child tables.
		/// </summary>
		private class DataTableSorting
		{
			private readonly AcfDataTableSchemaInfo _shemaInfo = new AcfDataTableSchemaInfo();
			private readonly List<IAcfDataConstraintSource> _traversedSources = new List<IAcfDataConstraintSource>();

			/// <summary>
			/// Resetting the list lets one instance be reused. Tables that cannot be reached from a
			/// table without foreign keys, through child tables or references, are not returned.
			/// </summary>
			public IEnumerable<DataTable> SortTables(DataSet ds)
			{
				_traversedSources.Clear();
				var constraintSources = from table in ds.Tables.OfType<IAcfDataConstraintSource>()
										select table;

				IEnumerable<IAcfDataConstraintSource> roots = Roots(constraintSources);

				Traverse(roots);

				return _traversedSources.OfType<DataTable>();
			}

			/// <summary>
			/// Breadth-first over child tables. Before a table is recorded, each table it
			/// references is traversed first, so referenced tables come earlier in the result.
			/// </summary>
			private void Traverse(IEnumerable<IAcfDataConstraintSource> roots, HashSet<IAcfDataConstraintSource> referencingPath = null)
			{
				var queue = new Queue<IAcfDataConstraintSource>();
				foreach (IAcfDataConstraintSource root in roots)
				{
					queue.Enqueue(root);
				}

				while (queue.Any())
				{
					IAcfDataConstraintSource constraintSource = queue.Dequeue();
					// Only the first table of a call is reached through a foreign key, so only it
					// extends the path of referencing tables; a table on that path is not entered again.
					var path = new HashSet<IAcfDataConstraintSource>(referencingPath ?? new HashSet<IAcfDataConstraintSource>());
					referencingPath = null;
					path.Add(constraintSource);

					var foreignKeys = constraintSource.ForeignKeyConstraints;
					foreach (var foreignKey in foreignKeys)
					{
						var referenceBeforeTable = foreignKey.Foreign.Table as IAcfDataConstraintSource;
						// Self-references and tables already on the path are skipped so the recursion
						// cannot loop on a table that refers to itself or on a cycle of references.
						if (referenceBeforeTable == null || referenceBeforeTable == constraintSource || path.Contains(referenceBeforeTable))
							continue;
						Traverse(new[] { referenceBeforeTable }, path);
					}

					// A table is recorded only once, and only then are its child tables queued.
					// Self-references and tables already queued are skipped.
					if (!_traversedSources.Contains(constraintSource))
					{
						_traversedSources.Add(constraintSource);
						var childTables = _shemaInfo.GetChildTables(constraintSource as DataTable);
						foreach (var childTable in childTables)
						{
							if (childTable == constraintSource)
								continue;
							if (queue.Contains(childTable as IAcfDataConstraintSource))
								continue;
							queue.Enqueue(childTable as IAcfDataConstraintSource);
						}
					}
				}
			}

			/// <summary>
			/// Roots are the tables with no foreign key constraints at all.
			/// </summary>
			private static IEnumerable<IAcfDataConstraintSource> Roots(IEnumerable<IAcfDataConstraintSource> constraintSources)
			{
				return constraintSources
					.Where(source => source.ForeignKeyConstraints.Count() == 0);
			}
		}
	}
}
