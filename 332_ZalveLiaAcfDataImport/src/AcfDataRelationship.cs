using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    ///     Retrieve relationship information that is not explicitly available in the physical database.
    /// </summary>
    public class AcfDataRelationship
    {
        /// <summary>
        ///     Verify if a row is child of another row, with support of inheritance.
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <param name="foreignRow"></param>
        /// <returns></returns>
        public static bool IsChildRow(DataRow sourceRow, DataRow foreignRow)
        {
            // The cast is direct, so a source table that does not implement
            // IAcfDataConstraintSource throws InvalidCastException instead of returning false.
            var sourceCs = (IAcfDataConstraintSource)sourceRow.Table;
            foreach (var constraint in sourceCs.ForeignKeyConstraints)
            {
                // Constraints whose condition rejects this row's values are skipped, so a row only
                // follows the links that apply to its own data.
                if (constraint.Condition(sourceRow.ItemArray))
                {
                    var key = AcfDataLocalization.GetKeyValue(sourceRow, constraint.Columns);
                    var foreignCs = constraint.Foreign.Table as IAcfDataConstraintSource;
                    var sql = AcfDataLocalization.MakeSelectByColumns(constraint.Foreign.Columns, key,
                                                                      foreignCs != null && foreignCs.PrimaryKeyConstraint.IsIdentity);
                    // An empty filter means no usable key could be built; selecting with it would
                    // match nothing useful, so the constraint is skipped.
                    if (sql != string.Empty)
                    {
                        var rows = constraint.Foreign.Table.Select(sql);
                        if (rows.Length > 0)
                        {
                            // Only the first matching parent is followed; further matches of the
                            // same key are ignored.
                            var row = rows[0];
                            if (row == foreignRow)
                            {
                                return true;
                            }
                            else if (row != sourceRow)
                            {
                                // Walks up through inherited parents, so a grandparent or higher
                                // ancestor also counts as a parent. The walk ends when a row has
                                // no matching parent or is its own parent, so longer key cycles
                                // would recurse without end.
                                var result = IsChildRow(row, foreignRow);
                                if (result)
                                    return true;
                            }
                        }
                    }
                }
            }
            // Also reached when the source row has no foreign key constraints at all.
            return false;
        }

        /// <summary>
        /// Retrieves all tables that can be considered childs of the given table.
        /// </summary>
        /// <param name="sourceTable">Apparent parent table.</param>
        /// <returns>Arrar of child tables.</returns>
        public static DataTable[] GetChildrenTables(DataTable sourceTable)
        {
            var tables = new Collection<DataTable>();
            // Only tables in the same DataSet are searched; a table with no DataSet throws
            // NullReferenceException here.
            var dataSet = sourceTable.DataSet;
            foreach (DataTable table in dataSet.Tables)
            {
                var cs = table as IAcfDataConstraintSource;
                if (cs != null)
                {
                    // A table is listed once even if several of its constraints point at the
                    // source table, and a table referring to itself is included.
                    var isChild = cs.ForeignKeyConstraints.Any(constraint => constraint.Foreign.Table == sourceTable);
                    if (isChild)
                    {
                        tables.Add(table);
                    }
                }
            }
            return tables.ToArray();
        }

        /// <summary>
        /// Retrieves all child rows of a parent source row, whatever their constraint attribute (no filter).
        /// </summary>
        public static IEnumerable<DataRow> GetChildrenRows(DataTable[] childTables, DataRow sourceRow)
        {
            return GetChildrenRows(childTables, sourceRow, AcfDataForeignKeyConstraintAttribute.None);
        }

        /// <summary>
        /// Retrieves all child rows that are affected by a parent source row, taking in account a given constraint attribute.
        /// </summary>
        /// <param name="childTables">Child tables</param>
        /// <param name="sourceRow">Parear source row.</param>
        /// <param name="filter">Constraint filter.</param>
        /// <returns>Enumeration of child rows.</returns>
        public static IEnumerable<DataRow> GetChildrenRows(DataTable[] childTables, DataRow sourceRow, AcfDataForeignKeyConstraintAttribute filter)
        {
            var sourceTable = sourceRow.Table;
            var cs = sourceTable as IAcfDataConstraintSource;
            if (cs != null)
            {
                // Child rows are matched on the parent's primary key, so each child constraint
                // must have the same number of columns as that key.
                var key = AcfDataLocalization.GetKeyValue(sourceRow, cs.PrimaryKeyConstraint.Columns);
                foreach (var childTable in childTables)
                {
                    var ccs = childTable as IAcfDataConstraintSource;
                    if (ccs != null)
                    {
                        var constraints = from constraint in ccs.ForeignKeyConstraints
                                          where constraint.Foreign.Table == sourceTable
                                          select constraint;
                        foreach (var constraint in constraints)
                        {
                            if (constraint.Columns.Length != key.Length)
                            {
                                throw new InvalidConstraintException(Globalization.DataImport.ErrorIncompatibleRelation);
                            }
                            var sql = AcfDataLocalization.MakeSelectByColumns(constraint.Columns, key, cs.PrimaryKeyConstraint.IsIdentity);
                            if (sql != string.Empty)
                            {
                                // The CurrentRows filter already excludes deleted rows; the state
                                // check below also guards against rows that change state while the
                                // lazy enumeration is running.
                                var rows = childTable.Select(sql, null, DataViewRowState.CurrentRows);
                                foreach (var row in rows)
                                {
                                    if (row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted)
                                    {
                                        // The filter is a flag mask: a constraint passes only when
                                        // it carries every flag in the filter, so an empty filter
                                        // accepts all constraints.
                                        if (constraint.Condition(row.ItemArray) && (constraint.ConstraintAttribute & filter) == filter)
                                        {
                                            yield return row;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves all effective child rows that are affected by a parent source row, taking in account a given constraint attribute.
        /// </summary>
        /// <param name="childTables">Child tables</param>
        /// <param name="sourceRow">Parear source row.</param>
        /// <param name="filter">Constraint filter.</param>
        /// <returns>Enumeration of child rows.</returns>
        public static IEnumerable<DataRow> GetEffectiveChildrenRows(DataTable[] childTables, DataRow sourceRow, AcfDataForeignKeyConstraintAttribute filter)
        {
            // Lazy: nothing is read until enumerated, and the tables must not change during
            // enumeration.
            return from childRow in GetChildrenRows(childTables, sourceRow, filter)
                   select ReplaceByEffectiveChildRowIfRequired(sourceRow, childRow);
        }

        /// <summary>
        ///     Especialized constraint discovery.
        ///     Find the owner of a inherited entity.
        /// </summary>
        /// <param name="parentRow">Parent row; if it is the owner, the child row is kept.</param>
        /// <param name="childRow">The inherited row.</param>
        /// <returns>The owner of the inheried entity, or the child row.</returns>
        private static DataRow ReplaceByEffectiveChildRowIfRequired(DataRow parentRow, DataRow childRow)
        {
            var cs = childRow.Table as IAcfDataConstraintSource;
            if (cs == null)
            {
                return childRow;
            }
            // Only the first Inherited constraint of the child table is used.
            var constraint = cs.ForeignKeyConstraints.FirstOrDefault(
                constraint1 => constraint1.ConstraintAttribute == AcfDataForeignKeyConstraintAttribute.Inherited);
            if (constraint == null)
            {
                return childRow;
            }

            var key = AcfDataLocalization.GetKeyValue(childRow, constraint.Columns);
            // Matches against the foreign table's primary key columns, not the constraint's own
            // foreign column list.
            var sql = AcfDataLocalization.MakeSelectByColumns(constraint.Foreign.Table.PrimaryKey, key, cs.PrimaryKeyConstraint.IsIdentity);
            var row = sql == string.Empty ? null : constraint.Foreign.Table.Select(sql, null, DataViewRowState.CurrentRows).FirstOrDefault();
            // When the inheriting owner is the parent itself, or cannot be found, the child row is
            // kept.
            if (row == null || row == parentRow)
                return childRow;

            return row;
        }
    }
}
