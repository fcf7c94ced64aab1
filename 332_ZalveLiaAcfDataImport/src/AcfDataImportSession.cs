/*
 * Copies a row from a source DataSet into a destination DataSet, together with the rows it
 * references and the child rows marked for cascading insert, matching tables by their index in
 * each DataSet. ImportTarget locks the session, maps the caller's duplicate action to an internal
 * one and starts ImportRowCore on the root row. ImportRowCore first imports referenced rows, then
 * rewrites foreign-key values through the shared _replacementKeys map, handles duplicates, inserts
 * the row and recurses into children. _importingRows records every source row already visited, and
 * neither map is cleared between ImportTarget calls, so a row handled once is skipped on later
 * calls in the same session. Events and virtual hooks let callers and subclasses veto, observe or
 * adjust rows, and Close makes later ImportTarget calls throw.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Threading;

    using ZalveLia.Acf.Core.DistributedComponents;
    using DataImport = ZalveLia.Acf.Globalization.DataImport;

    /// <summary>
    /// Provides a mechanism to import data row between datasets
    /// </summary>
    /// <remarks>
    /// This implementation was done with broard understanding in mind, make further developments easier.
    /// It is, therefore, intentionnally implemented in a stateless way instead of using usual local variable
    /// Inheritance is also heavily used.
    /// When a subset of processing needs to be overriden, the order in which processing is performed shouldn't change
    /// to minimize confusion when one derives from this class to specialize the import process.
    /// The specialized behavior requires the creation of three distinct methods
    /// 1- ApplySpecializePreTreatment(rootRow, sourceRow, rowValues), is called before row insertion and can be used
    /// to manipulate the values about to be inserted into the row.
    /// 2- AssociateAncestors(sourceRow, destinationParentRow) shall perform subordinate tables association for the final content
    /// to make sense. (see CmReferenceImportSession for small sample implementation.
    /// FuncDesignDataImportSession adds more complex behavior.
    /// It also raise event for the platform to be able to update its user interface.
    /// 3- ApplySpecializeTransformation(originalRowValues, newRow) can be used to perform a real transformation.
    /// Its role is to be able to modify rows that have been imported but not selected for deletion.
    /// </remarks>
    public class AcfDataImportSession
    {
        #region PROTECTED ENUM(ImportRowLevel)

        /// <summary>
        /// Where a row is reached from: the row passed to ImportTarget, a row referenced through a
        /// foreign key, or a cascaded child. Only Foreign changes behavior in ImportRowCore, where
        /// it sends the row's children to the caller's deferred list.
        /// </summary>
        protected enum ImportRowLevel
        {
            Root,
            Foreign,
            Child
        }

        #endregion

        #region PRIVATE CONSTANT(ResolutionHashtableSize)

        /// <summary>
        /// Initial capacity given to _replacementKeys, so it starts with that many slots
        /// preallocated.
        /// </summary>
        private const int ResolutionHashtableSize = 100000;

        #endregion

        #region PRIVATE FIELDS

        /// <summary>
        /// Lock that serializes ImportTarget calls, so the shared maps, DuplicateAction and
        /// _importedTargetRow serve one import at a time.
        /// </summary>
        private readonly object _syncRoot;
        /// <summary>
        /// Maps a source row identifier (table index plus primary key values) to the destination
        /// primary key values that stand for it. ResolveForeignKeyValues reads element 0 of an
        /// entry to rewrite the foreign-key columns of rows imported later.
        /// </summary>
        private readonly Dictionary<AcfDataTableRowIdentifier, object[]> _replacementKeys;
        /// <summary>
        /// Source rows already entered in this session, including rows pre-associated through
        /// AssociateDestinationKey. ImportRowCore skips any row found here, which ends foreign-key
        /// cycles and prevents a second import.
        /// </summary>
        private readonly HashSet<AcfDataTableRowIdentifier> _importingRows;

        #endregion

        #region PUBLIC PROPERTY(Source)

        /// <summary>
        /// Tables are paired with Destination by index, so both datasets need the same table order.
        /// </summary>
        public readonly DataSet Source;

        #endregion

        #region PUBLIC PROPERTY(Destination)

        public readonly DataSet Destination;

        #endregion

        #region PUBLIC EVENT(RowAdded)

        /// <summary>
        /// Invoked directly by ImportRowCore with the root row, the inserted destination row and
        /// the source row. The constructor subscribes OnRowAdded, so a handler is present before
        /// the first import.
        /// </summary>
        private Action<DataRow, DataRow, DataRow> _rowAdded;

        public event Action<DataRow, DataRow, DataRow> RowAdded
        {
            // Lock-free subscription: combines the current delegate with the new handler and
            // publishes it with CompareExchange, retrying when another thread changed the field in
            // between. Every event below uses the same pattern.
            add { Action<DataRow, DataRow, DataRow> prevHandler; Action<DataRow, DataRow, DataRow> currHandler = _rowAdded; do { prevHandler = currHandler; Action<DataRow, DataRow, DataRow> newHandler = (Action<DataRow, DataRow, DataRow>)Delegate.Combine(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _rowAdded, newHandler, prevHandler); } while (currHandler != prevHandler); }
            remove { Action<DataRow, DataRow, DataRow> prevHandler; Action<DataRow, DataRow, DataRow> currHandler = _rowAdded; do { prevHandler = currHandler; Action<DataRow, DataRow, DataRow> newHandler = (Action<DataRow, DataRow, DataRow>)Delegate.Remove(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _rowAdded, newHandler, prevHandler); } while (currHandler != prevHandler); }
        }

        #endregion

        #region PUBLIC EVENT(RowDeleting)

        /// <summary>
        /// Raised by DeleteRow before a row's children are deleted and before the exclusion and
        /// veto checks, so it also fires for rows that are then kept.
        /// </summary>
        private Action<DataRow> _rowDeleting;

        public event Action<DataRow> RowDeleting
        {
            add { Action<DataRow> prevHandler; Action<DataRow> currHandler = _rowDeleting; do { prevHandler = currHandler; Action<DataRow> newHandler = (Action<DataRow>)Delegate.Combine(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _rowDeleting, newHandler, prevHandler); } while (currHandler != prevHandler); }
            remove { Action<DataRow> prevHandler; Action<DataRow> currHandler = _rowDeleting; do { prevHandler = currHandler; Action<DataRow> newHandler = (Action<DataRow>)Delegate.Remove(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _rowDeleting, newHandler, prevHandler); } while (currHandler != prevHandler); }
        }

        #endregion

        #region PUBLIC EVENT(RowDeleted)

        /// <summary>
        /// Raised by DeleteRow only after Delete was actually called on the row.
        /// </summary>
        private Action<DataRow> _rowDeleted;

        public event Action<DataRow> RowDeleted
        {
            add { Action<DataRow> prevHandler; Action<DataRow> currHandler = _rowDeleted; do { prevHandler = currHandler; Action<DataRow> newHandler = (Action<DataRow>)Delegate.Combine(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _rowDeleted, newHandler, prevHandler); } while (currHandler != prevHandler); }
            remove { Action<DataRow> prevHandler; Action<DataRow> currHandler = _rowDeleted; do { prevHandler = currHandler; Action<DataRow> newHandler = (Action<DataRow>)Delegate.Remove(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _rowDeleted, newHandler, prevHandler); } while (currHandler != prevHandler); }
        }

        #endregion

        #region PUBLIC EVENT(CanDeleteRow)

        /// <summary>
        /// Deletion veto called with the root row and the destination row. As a multicast Func,
        /// only the last subscriber's return value counts, so a handler added after the
        /// constructor's AlwaysCan decides.
        /// </summary>
        private Func<DataRow, DataRow, bool> _canDeleteRow;

        public event Func<DataRow, DataRow, bool> CanDeleteRow
        {
            add { Func<DataRow, DataRow, bool> prevHandler; Func<DataRow, DataRow, bool> currHandler = _canDeleteRow; do { prevHandler = currHandler; Func<DataRow, DataRow, bool> newHandler = (Func<DataRow, DataRow, bool>)Delegate.Combine(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _canDeleteRow, newHandler, prevHandler); } while (currHandler != prevHandler); }
            remove { Func<DataRow, DataRow, bool> prevHandler; Func<DataRow, DataRow, bool> currHandler = _canDeleteRow; do { prevHandler = currHandler; Func<DataRow, DataRow, bool> newHandler = (Func<DataRow, DataRow, bool>)Delegate.Remove(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _canDeleteRow, newHandler, prevHandler); } while (currHandler != prevHandler); }
        }

        #endregion

        #region PUBLIC EVENT(CanAddRow)

        /// <summary>
        /// Import veto called with the root row and the source row. It runs before the row is
        /// marked as importing, so a vetoed row can still be imported by a later call.
        /// </summary>
        private Func<DataRow, DataRow, bool> _canAddRow;

        public event Func<DataRow, DataRow, bool> CanAddRow
        {
            add { Func<DataRow, DataRow, bool> prevHandler; Func<DataRow, DataRow, bool> currHandler = _canAddRow; do { prevHandler = currHandler; Func<DataRow, DataRow, bool> newHandler = (Func<DataRow, DataRow, bool>)Delegate.Combine(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _canAddRow, newHandler, prevHandler); } while (currHandler != prevHandler); }
            remove { Func<DataRow, DataRow, bool> prevHandler; Func<DataRow, DataRow, bool> currHandler = _canAddRow; do { prevHandler = currHandler; Func<DataRow, DataRow, bool> newHandler = (Func<DataRow, DataRow, bool>)Delegate.Remove(prevHandler, value); currHandler = System.Threading.Interlocked.CompareExchange(ref _canAddRow, newHandler, prevHandler); } while (currHandler != prevHandler); }
        }

        #endregion

        #region PROTECTED PROPERTY(IsClosed)

        /// <summary>
        /// Set to true only by Close; ImportTarget then throws.
        /// </summary>
        protected bool IsClosed
        {
            get; private set;
        }

        #endregion

        #region PUBLIC PROPERTY(Progression)

        /// <summary>
        /// Gets or sets the progression handler
        /// </summary>
        public Action<int, int, string> Progression
        {
            // Defaults to a handler that ignores its step, total-step and message arguments.
            get;
            set;
        }

        #endregion

        #region PUBLIC PROPERTY(StopProcessing)

        /// <summary>
        /// Gets or sets the synchronization event used to signal the need to stop the processing.
        /// </summary>
        public ManualResetEvent StopProcessing
        {
            // Polled with a zero timeout by ImportRowCore and DeleteRow. Once it is signaled, each
            // remaining row returns without being processed, and this class never resets it.
            get;
            set;
        }

        #endregion

        #region PUBLIC PROPERTY(ExcludedRows)

        /// <summary>
        /// Gets or sets the collection of excluded rows.
        /// </summary>
        /// <remarks>Excluded rows are routinely examined, but never processed.</remarks>
        public HashSet<DataRow> ExcludedRows
        {
            // Checked against source rows before import, against referenced rows before they are
            // followed, and against destination rows before deletion. Children of an excluded
            // destination row are still deleted.
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Partial implementation of data import.
        /// This implementation stay agnostic for the point in which it is applied.
        /// </summary>
        /// <remarks>
        /// Specialized implementation needs to subscribe to <see cref="RowAdded"/> event to
        /// introduce specialized behavior (subordinate row creation for instance).
        /// </remarks>
        /// <param name="sourceDataSet">Source dataset from which is generated the imported content</param>
        /// <param name="destDataSet">Dataset which receives the import.</param>
        public AcfDataImportSession(DataSet sourceDataSet, DataSet destDataSet)
        {
            _syncRoot = new object();
            IsClosed = false;

            Source = sourceDataSet;
            Destination = destDataSet;

            // Both collections start empty and persist for the whole session.
            _replacementKeys = new Dictionary<AcfDataTableRowIdentifier, object[]>(ResolutionHashtableSize);
            _importingRows = new HashSet<AcfDataTableRowIdentifier>();


            // Default handlers let the private delegates be invoked without null checks: RowAdded
            // records the root's inserted row, both vetoes allow everything and the notifications
            // do nothing.
            RowAdded += OnRowAdded;
            RowDeleting += NoAction;
            RowDeleted += NoAction;
            CanDeleteRow += AlwaysCan;
            CanAddRow += AlwaysCan;
            Progression = NoAction;
            StopProcessing = new ManualResetEvent(false);

            ExcludedRows = new HashSet<DataRow>();
        }

        /// <summary>
        /// IsClosed has a private setter, so an override has to call this base method for
        /// ImportTarget to reject later calls.
        /// </summary>
        public virtual void Close()
        {
            IsClosed = true;
        }

        /// <summary>
        /// Imports sourceRow with everything it pulls in and returns the destination row created
        /// for it. It returns null when no new row was made for the root, for example when the root
        /// was merged into an existing row, skipped, vetoed or stopped.
        /// </summary>
        public DataRow ImportTarget(DataRow sourceRow, DataRow destParentRow, AcfImportDuplicateAction duplicateAction)
        {
            lock (_syncRoot)
            {
                // Reset before validation, so a failed or skipped import never returns the row
                // from an earlier call.
                _importedTargetRow = null;

                if (IsClosed)
                {
                    throw new InvalidOperationException(DataImport.ErrorSessionClosed);
                }

                if (sourceRow == null)
                {
                    throw new ArgumentNullException(DataImport.ErrorParameterCannotBeNull);
                }

                if (sourceRow.Table.DataSet != Source)
                {
                    throw new ArgumentException(DataImport.ErrorNotPartofSourceDataset, "sourceRow");
                }

                if (destParentRow != null && destParentRow.Table.DataSet != Destination)
                {
                    throw new ArgumentException(DataImport.ErrorNotPartofDestinationDataset, "destParentRow");
                }

                if (destParentRow != null)
                {
                    // Runs before any row is imported, so a subclass can pre-map source ancestors
                    // to existing destination rows, for example through AssociateDestinationRow.
                    // Those rows are then skipped, and references to them resolve to the
                    // destination keys.
                    AssociateAncestors(sourceRow, destParentRow);
                }

                DuplicateDefaultAction duplicateDefaultAction;
                // Create and Synchronize both become Append: a clashing key is transformed and a
                // new row is inserted. Merge reuses the existing destination row, and Delete
                // removes the equivalent destination row before inserting a fresh one.
                switch (duplicateAction)
                {
                case AcfImportDuplicateAction.Merge:
                    duplicateDefaultAction = DuplicateDefaultAction.Merge;
                    break;
                case AcfImportDuplicateAction.Create:
                case AcfImportDuplicateAction.Synchronize:
                    duplicateDefaultAction = DuplicateDefaultAction.Append;
                    break;
                case AcfImportDuplicateAction.Delete:
                    duplicateDefaultAction = DuplicateDefaultAction.Remove;
                    break;
                default:
                    throw new ArgumentException("Unknown AcfImportDuplicateAction", "duplicateAction");
                }

                // Stored for subclass hooks. This is the only place where Create and Synchronize
                // stay distinct, since both map to Append.
                DuplicateAction = duplicateAction;
                ImportRootRow(sourceRow, duplicateDefaultAction);

                return _importedTargetRow;
            }
        }

        /// <summary>
        /// Starts the recursion with the source row as its own root, a fresh schema-info object and
        /// an empty list. The list collects children of referenced rows until the root's own
        /// children are done.
        /// </summary>
        private void ImportRootRow(DataRow sourceRow, DuplicateDefaultAction duplicateAction)
        {
            var info = new AcfDataTableSchemaInfo();
            ImportRowCore(info, ImportRowLevel.Root, sourceRow, sourceRow, duplicateAction, new List<DataRow>());
        }

        /// <summary>
        /// Imports a row referenced by a foreign key of a row being imported. Unless the referenced
        /// row is the root or IsChildRow reports it against the root, it is merged into an
        /// equivalent destination row when one exists. Otherwise it is imported with no duplicate
        /// expected.
        /// </summary>
        protected virtual void ImportForeignRow(AcfDataTableSchemaInfo schemaInfo, DataRow rootRow, DataRow sourceRow,
            List<DataRow> foreignChildrenRows)
        {
            var synchronize = rootRow != sourceRow && !AcfDataRelationship.IsChildRow(sourceRow, rootRow);

            ImportRowCore(schemaInfo, ImportRowLevel.Foreign, rootRow, sourceRow,
                synchronize ? DuplicateDefaultAction.Merge : DuplicateDefaultAction.NoDuplicateExpected,
                foreignChildrenRows);
        }

        /// <summary>
        /// Recursive step: it checks the guards, performs Delete-mode removal, imports referenced
        /// rows, translates foreign keys, resolves duplicates, assigns an identity, calls the
        /// pre-treatment hook, inserts the row and raises RowAdded. It then imports the row's
        /// children, or defers them when the row was reached as a foreign row.
        /// </summary>
        protected virtual void ImportRowCore(AcfDataTableSchemaInfo schemaInfo, ImportRowLevel level, DataRow rootRow,
            DataRow sourceRow, DuplicateDefaultAction duplicateAction, List<DataRow> foreignChildrenRows)
        {
            var sourceTable = sourceRow.Table;
            var sourceConstraint = sourceTable as IAcfDataConstraintSource;
            // Tables without the constraint interface carry no key metadata, and their rows are
            // skipped.
            if (sourceConstraint == null)
            {
                return;
            }

            if (StopProcessing.WaitOne(0, true))
            {
                return;
            }

            if (ExcludedRows.Contains(sourceRow))
            {
                return;
            }

            // This check comes before the row is marked as importing, so a vetoed row is not
            // blocked for later calls.
            if (_canAddRow(rootRow, sourceRow) == false)
            {
                return;
            }

            AcfDataTableRowIdentifier sourceRowKey = AcfDataLocalization.MakeIdentifier(sourceRow);

            // The row is already being imported, or was imported earlier in this session. This
            // ends cycles of foreign keys that lead back to a row on the current path.
            if (_importingRows.Contains(sourceRowKey))
            {
                return;
            }

            _importingRows.Add(sourceRowKey);

            DataTable destTable = Destination.Tables[Source.Tables.IndexOf(sourceTable)];

            var destConstraint = destTable as IAcfDataConstraintSource;
            if (destConstraint == null)
            {
                return;
            }

            // Working copy of the source values. Foreign keys and the identity key are rewritten
            // here before insertion, and the source row itself is not modified.
            var rowValues = new object[sourceTable.Columns.Count];
            sourceRow.ItemArray.CopyTo(rowValues, 0);

            object[] originalRowValues = null;
            // Delete mode translates a second copy's foreign keys, finds the equal destination row
            // and keeps its values for ApplySpecializeTransformation. It then deletes that row
            // along with its cascaded children. If the deletion is vetoed or the row is excluded,
            // the row remains and the duplicate loop below sees it again.
            if (duplicateAction == DuplicateDefaultAction.Remove)
            {
                var rowValuesForDeletion = new object[sourceTable.Columns.Count];
                sourceRow.ItemArray.CopyTo(rowValuesForDeletion, 0);

                ResolveForeignKeyValues(sourceTable, rowValuesForDeletion, sourceConstraint.ForeignKeyConstraints);

                DataRow equivalentRow = FindEquivalentRow(sourceConstraint, rowValuesForDeletion, destTable);
                if (equivalentRow != null)
                {
                    originalRowValues = new object[equivalentRow.Table.Columns.Count];
                    equivalentRow.ItemArray.CopyTo(originalRowValues, 0);
                    DeleteRow(schemaInfo, rootRow, equivalentRow);
                }
            }

            // Referenced rows are imported before this row, so their entries in _replacementKeys
            // exist when this row's foreign keys are translated.
            foreach (AcfDataForeignKeyConstraint constraint in sourceConstraint.ForeignKeyConstraints)
            {
                if (constraint.Condition(sourceRow.ItemArray))
                {
                    object[] foreignKeyValue = AcfDataLocalization.GetKeyValue(sourceRow, constraint.Columns);

                    var foreignConstraint = constraint.Foreign.Table as IAcfDataConstraintSource;
                    // For an identity key, a single int value of 0 gives an empty filter, and that
                    // reference is not followed.
                    string selectForeign = AcfDataLocalization.MakeSelectByColumns(constraint.Foreign.Columns,
                        foreignKeyValue, foreignConstraint != null && foreignConstraint.PrimaryKeyConstraint.IsIdentity);

                    if (selectForeign == string.Empty)
                    {
                        continue;
                    }

                    DataRow[] selectResults = constraint.Foreign.Table.Select(selectForeign);
                    if (selectResults.Length == 0)
                    {
                        continue;
                    }

                    // Only the first match in the referenced table is followed.
                    DataRow foreignRow = selectResults[0];
                    if (ExcludedRows.Contains(foreignRow))
                    {
                        continue;
                    }

                    if (_importingRows.Contains(AcfDataLocalization.MakeIdentifier(foreignRow)))
                    {
                        continue;
                    }

                    ImportForeignRow(schemaInfo, rootRow, foreignRow, foreignChildrenRows);
                }
            }

            // Rewrites each single-column foreign key whose referenced source row has a
            // destination key. For example, a value 5 pointing at a source row that became key 12
            // is replaced by 12.
            ResolveForeignKeyValues(sourceTable, rowValues, sourceConstraint.ForeignKeyConstraints);

            if (duplicateAction != DuplicateDefaultAction.NoDuplicateExpected)
            {
                // Bounds the number of key transformations. Running out means every transformed
                // key still collided, and the import fails with ErrorDuplicateKeyFound.
                int circularAvoidanceCounter = 1000;

                while (circularAvoidanceCounter-- > 0)
                {
                    try
                    {
                        var existingRow = FindEquivalentRow(sourceConstraint, rowValues, destTable);
                        if (existingRow == null)
                        {
                            break;
                        }

                        switch (duplicateAction)
                        {
                        case DuplicateDefaultAction.Merge:
                            // The existing row stands in for this one: its primary key is recorded
                            // for later foreign keys and nothing is inserted. As a result, this
                            // row's children are not imported on this path.
                            _replacementKeys.Add(sourceRowKey,
                                AcfDataLocalization.GetKeyValue(existingRow,
                                    ((IAcfDataConstraintSource)existingRow.Table).PrimaryKeyConstraint.Columns));
                            return;
                        case DuplicateDefaultAction.Append:
                        case DuplicateDefaultAction.Remove:
                            // Append, and Remove whose equivalent row was excluded or vetoed and
                            // so kept: the relevant key values are altered in place, then the loop
                            // checks whether the new values still collide.
                            destConstraint.RelevantKeyConstraint.Transformation(rowValues);
                            break;
                        default:
                            throw new NotSupportedException();
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // An InvalidOperationException from the lookup, the equivalence hook or
                        // the key transformation ends this row. Its key is mapped to a single 0
                        // and nothing is inserted.
                        _replacementKeys.Add(sourceRowKey, new object[] {0});
                        return;
                    }
                }

                if (circularAvoidanceCounter <= 0)
                {
                    throw new InvalidOperationException(string.Format(DataImport.ErrorDuplicateKeyFound, destTable.TableName));
                }
            }

            // Identity tables get a fresh key from the destination, and the mapping is recorded so
            // children and later references use the new key instead of the source key.
            if (sourceConstraint.PrimaryKeyConstraint.IsIdentity)
            {
                AssignNewRowIdentification(sourceRowKey, rowValues, sourceTable);
            }

            // A false return drops this row and its children, although its referenced rows have
            // already been imported.
            if (!ApplySpecializePreTreatment(rootRow, sourceRow, rowValues))
            {
                return;
            }

            var row = destTable.Rows.Add(rowValues);

            // Set only in Delete mode when an equivalent row was found and deleted. The hook
            // receives the removed row's values and the new row.
            if (originalRowValues != null)
            {
                ApplySpecializeTransformation(originalRowValues, row);
            }

            // When this row is the root, OnRowAdded captures the inserted row here.
            _rowAdded(rootRow, row, sourceRow);

            // Children are the source row's rows in the tables that schema info lists as children,
            // limited to constraints flagged CascadeInsert.
            DataTable[] childTables = schemaInfo.GetChildTables(sourceRow.Table);
            IEnumerable<DataRow> childRows = AcfDataRelationship.GetEffectiveChildrenRows(childTables, sourceRow,
                AcfDataForeignKeyConstraintAttribute.CascadeInsert);

            // A referenced row's children go into the list owned by the row that reached it. They
            // are imported after that row's own children, not while its references are still being
            // resolved.
            if (level == ImportRowLevel.Foreign)
            {
                foreignChildrenRows.AddRange(childRows);
                return;
            }

            // Own children keep this row's duplicate action, while the deferred children of
            // referenced rows are imported with no duplicate expected. Each call gets a fresh
            // list, so each child collects its own deferred rows.
            ImportRows(schemaInfo, ImportRowLevel.Child, rootRow, childRows, duplicateAction, new List<DataRow>());
            ImportRows(schemaInfo, ImportRowLevel.Child, rootRow, foreignChildrenRows, DuplicateDefaultAction.NoDuplicateExpected, new List<DataRow>());
        }

        private void ImportRows(AcfDataTableSchemaInfo schemaInfo, ImportRowLevel level, DataRow rootRow, IEnumerable<DataRow> rows,
            DuplicateDefaultAction duplicateAction, List<DataRow> foreignChildrenRows)
        {
            foreach (var row in rows)
            {
                ImportRowCore(schemaInfo, level, rootRow, row, duplicateAction, foreignChildrenRows);
            }
        }

        /// <summary>
        /// Writes a new destination identifier into the working values and records the mapping from
        /// the source key to the new key. Only the first primary-key column is set, and its index
        /// is taken from the source table, so both tables must share column order.
        /// </summary>
        private void AssignNewRowIdentification(AcfDataTableRowIdentifier sourceRowKey, object[] rowValues, DataTable sourceTable)
        {
            var sourceConstraint = sourceTable as IAcfDataConstraintSource;
            if (sourceConstraint == null)
            {
                return;
            }

            DataTable destTable = Destination.Tables[Source.Tables.IndexOf(sourceTable)];

            object identifier = NextIdentifier(destTable);

            int columnIndex = sourceTable.Columns.IndexOf(sourceConstraint.PrimaryKeyConstraint.Columns[0]);

            rowValues[columnIndex] = identifier;
            // Stored as a one-element key, which is what ResolveForeignKeyValues reads back.
            _replacementKeys.Add(sourceRowKey, new[] { identifier });
        }

        /// <summary>
        /// Searches the destination table for a current row whose relevant key equals the one in
        /// rowValues. A table with no relevant key, or a key whose values are all DBNull, gives no
        /// match.
        /// </summary>
        protected DataRow FindEquivalentRow(IAcfDataConstraintSource constraintSource, object[] rowValues, DataTable destinationTable)
        {
            if (constraintSource.RelevantKeyConstraint == null)
            {
                return null;
            }

            var keyValue = AcfDataLocalization.GetKeyValue(rowValues, constraintSource.RelevantKeyConstraint.Columns);
            // Passing false keeps a key value of 0 in the filter, unlike the identity-aware
            // lookups.
            string selectString = AcfDataLocalization.MakeSelectByColumns(constraintSource.RelevantKeyConstraint.Columns, keyValue, false);
            if (selectString == string.Empty)
            {
                return null;
            }

            // CurrentRows leaves out rows already deleted, so a row removed in Delete mode no
            // longer counts as a duplicate.
            var allEquivalentRows = destinationTable.Select(selectString, null, DataViewRowState.CurrentRows);

            return SpecializeEquivalentRows(constraintSource, rowValues, destinationTable, allEquivalentRows);
        }

        /// <summary>
        /// Chooses among all matches. The base version returns the first in Select order, or null
        /// when there are none, and throws on a null array.
        /// </summary>
        protected virtual DataRow SpecializeEquivalentRows(IAcfDataConstraintSource constraintSource, object[] rowValues, DataTable destinationTable, DataRow[] equivalentRows)
        {
            if (equivalentRows == null)
            {
                throw new ArgumentNullException();
            }

            if (!equivalentRows.Any())
            {
                return null;
            }

            return equivalentRows.First();
        }

        /// <summary>
        /// Called only in Delete mode, after the replacement row has been added; the base version
        /// does nothing.
        /// </summary>
        protected virtual void ApplySpecializeTransformation(object[] originalRowValues, DataRow newRow)
        {
        }

        /// <summary>
        /// Called just before insertion with the translated values, which the hook may modify in
        /// place. Returning false skips the row and its children.
        /// </summary>
        protected virtual bool ApplySpecializePreTreatment(DataRow rootRow, DataRow sourceRow, object[] rowValues)
        {
            return true;
        }

        /// <summary>
        /// Deletes a destination row after its cascaded children, depth first. Children are deleted
        /// even when this row is then excluded or vetoed.
        /// </summary>
        protected void DeleteRow(AcfDataTableSchemaInfo schemaInfo, DataRow rootRow, DataRow row)
        {
            if (StopProcessing.WaitOne(0, true))
            {
                return;
            }

            // A row reached twice through different paths is deleted only once.
            if (row.RowState == DataRowState.Deleted)
            {
                return;
            }

            _rowDeleting(row);

            DataTable[] childTables = schemaInfo.GetChildTables(row.Table);
            var childRows = AcfDataRelationship.GetEffectiveChildrenRows(childTables, row,
                AcfDataForeignKeyConstraintAttribute.CascadeInsert);

            DeleteRows(schemaInfo, rootRow, childRows);

            if (ExcludedRows.Contains(row))
            {
                return;
            }

            if (_canDeleteRow(rootRow, row) == false)
            {
                return;
            }

            row.Delete();

            _rowDeleted(row);
        }

        protected void DeleteRows(AcfDataTableSchemaInfo schemaInfo, DataRow rootRow, IEnumerable<DataRow> rows)
        {
            foreach (DataRow targetRow in rows)
            {
                DeleteRow(schemaInfo, rootRow, targetRow);
            }
        }

        /// <summary>
        /// Rewrites, in place, each foreign-key column whose condition holds on rowValues and whose
        /// referenced source row has an entry in _replacementKeys. Unmapped values and DBNull are
        /// left as they are, and a foreign key with more than one column throws.
        /// </summary>
        protected void ResolveForeignKeyValues(DataTable sourceTable, object[] rowValues, AcfDataForeignKeyConstraint[] foreignKeys)
        {
            for (int index = 0; index < foreignKeys.Length; index++)
            {
                var foreignKey = foreignKeys[index];
                if (foreignKey.Condition(rowValues))
                {
                    if (foreignKey.Columns.Length != 1)
                    {
                        throw new Exception("Foreign key must be on one column only.");
                    }

                    int foreignKeyColumnIndex = foreignKey.Table.Columns.IndexOf(foreignKey.Columns[0]);
                    object value = rowValues[foreignKeyColumnIndex];
                    if (value is DBNull)
                    {
                        continue;
                    }

                    // Built the same way MakeIdentifier builds the referenced row's key. It only
                    // matches when the value has the same boxed type as that primary key, since
                    // identifier equality uses object.Equals.
                    int foreignTableIndex = Source.Tables.IndexOf(foreignKey.Foreign.Table);
                    var foreignTableRowIdentifier = new AcfDataTableRowIdentifier(foreignTableIndex, new[] { value });

                    if (_replacementKeys.ContainsKey(foreignTableRowIdentifier))
                    {
                        // Only the first element of the recorded key is used, which matches the
                        // single-column restriction.
                        rowValues[foreignKeyColumnIndex] = _replacementKeys[foreignTableRowIdentifier][0];
                    }
                }
            }
        }

        /// <summary>
        /// Hook run by ImportTarget only when a destination parent is given; the base version does
        /// nothing.
        /// </summary>
        protected virtual void AssociateAncestors(DataRow sourceRow, DataRow destinationParentRow)
        {
        }

        /// <summary>
        /// Declares that sourceRow already exists in the destination as destinationRow.
        /// ImportRowCore will skip the source row, and references to it translate to
        /// destinationRow's primary key. Both rows must be of the same row class, and a source row
        /// that is already marked is left unchanged.
        /// </summary>
        protected void AssociateDestinationRow(DataRow sourceRow, DataRow destinationRow)
        {
            if (sourceRow.GetType() != destinationRow.GetType())
            {
                throw new ArgumentException(DataImport.ErrorIncompatibleRow);
            }

            AcfDataTableRowIdentifier sourceKey = AcfDataLocalization.MakeIdentifier(sourceRow);
            var destTable = (IAcfDataConstraintSource)destinationRow.Table;
            var destinationKey = AcfDataLocalization.GetKeyValue(destinationRow, destTable.PrimaryKeyConstraint.Columns);

            if (_importingRows.Contains(sourceKey))
            {
                return;
            }

            AssociateDestinationKey(sourceKey, destinationKey);
        }

        protected void AssociateDestinationKey(AcfDataTableRowIdentifier sourceRowKey, object[] destinationPrimaryKeyValue)
        {
            _importingRows.Add(sourceRowKey);
            // Dictionary.Add throws if the source key already has a replacement.
            _replacementKeys.Add(sourceRowKey, destinationPrimaryKeyValue);
        }

        /// <summary>
        /// Creates a detached destination row and reads the default of its first primary-key
        /// column, which for an auto-increment column is the table's next value. The row is never
        /// added, and a table without constraint metadata yields null.
        /// </summary>
        private static object NextIdentifier(DataTable table)
        {
            var source = table as IAcfDataConstraintSource;
            if (source == null)
            {
                return null;
            }

            if (!source.PrimaryKeyConstraint.IsIdentity)
            {
                throw new InvalidOperationException("The specified table has no identity key");
            }

            return table.NewRow()[source.PrimaryKeyConstraint.Columns[0]];
        }

        #region PROTECTED FIELD(DuplicateAction)

        /// <summary>
        /// The caller's unmapped choice for the current ImportTarget call, overwritten on each
        /// call.
        /// </summary>
        protected AcfImportDuplicateAction DuplicateAction;

        #endregion

        #region PRIVATE FIELD(_importedTargetRow)

        /// <summary>
        /// Destination row created for the current root; OnRowAdded sets it and ImportTarget
        /// returns it.
        /// </summary>
        private DataRow _importedTargetRow;

        #endregion

        #region EVENT HANDLERS

        private void OnRowAdded(DataRow rootRow, DataRow importedRow, DataRow sourceRow)
        {
            // Only the root is passed as its own root row, so this keeps just the root's inserted
            // row.
            if (rootRow == sourceRow)
            {
                _importedTargetRow = importedRow;
            }
        }

        private static void NoAction(DataRow row)
        {
        }

        private static void NoAction(int step, int totalStep, string message)
        {
        }

        /// <summary>
        /// Default handler for both CanAddRow and CanDeleteRow.
        /// </summary>
        private static bool AlwaysCan(DataRow rootRow, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
