/*
 * Holds a DataSet of fixed shape, plus target row identifiers, annexes and XML element text, and
 * fills the DataSet by copying source rows together with the rows they depend on. AddTarget
 * records a source row's identifier and calls AddRow. AddRow first copies parent rows found
 * through the tables' foreign key constraints, then copies the row itself if its key is not yet
 * present, raises RowBoxed and queues child rows. CanAddRow lets subscribers veto rows before any
 * of this. The IAcfEnvelope members wrap protected virtual Core methods in a lock on the instance,
 * and subclasses override those methods.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.Acf.DataImport
{
    // CONTAINER OBJECT => TO STORE EXTERNAL EXTENDED DATA
    [Serializable]
    public class AcfDataBox : IAcfEnvelope
	{
        /// <summary>
        /// The public constructor always passes the same fixed value here, while subclasses may
        /// pass their own.
        /// </summary>
        private readonly Guid _schema;
        private readonly Collection<AcfDataTableRowIdentifier> _targets;
        /// <summary>
        /// This is the skeleton passed in, so copied rows land in the caller's DataSet. Tables are
        /// looked up by the index the source table has in its own DataSet, so both sets must list
        /// their tables in the same order.
        /// </summary>
        private readonly DataSet _dataSet; // FIXED SHAPE
        private readonly Collection<AcfDataAnnex> _annexes;

        /// <summary>
        /// These callbacks are not serialized, and the constructor does not run on deserialization,
        /// so they stay null until a handler is added. This is why the Invoke methods check for
        /// null.
        /// </summary>
        [NonSerialized]
        private Action<DataRow> _rowBoxed;
        [NonSerialized]
        private Action<DataRow> _rowUnboxed;
		private Func<DataRow, bool> _canAddRow;

        /// <summary>
        /// Each XElement is kept as its string text, and GetElementDataCore parses the text back on
        /// every enumeration.
        /// </summary>
        private Collection<string> _elements;

        public AcfDataBox(DataSet skeleton) : this(new Guid("{A997B7BC-8A20-4be5-8086-CEB7065C1B83}"), skeleton)
        { }
        
        protected AcfDataBox(Guid schema, DataSet skeleton)
		{
            _dataSet = skeleton;
            _schema = schema;

			_targets = new Collection<AcfDataTableRowIdentifier>();
			_annexes = new Collection<AcfDataAnnex>();
			_elements = new Collection<string>();

            // Adding no-op handlers and AlwaysCan up front leaves the delegates non-null after
            // construction, so AddRow can call _canAddRow directly.
            RowBoxed += NoAction;
            RowUnboxed += NoAction;
			CanAddRow += AlwaysCan;
		}

        /// <summary>
        /// Runs before the stored fields are restored, so a stream with no _elements entry still
        /// leaves the collection non-null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            _elements = new Collection<string>();
        }

        /// <summary>
        /// With several handlers, the multicast delegate returns only the last handler's result, so
        /// an earlier handler's false does not stop the row.
        /// </summary>
        public event Func<DataRow, bool> CanAddRow
        {
            add { _canAddRow += value; }
            // ReSharper disable once DelegateSubtraction
            remove { _canAddRow -= value; }
        }

        /// <summary>
        /// Merges the other box's rows through DataSet.Merge and appends its targets, annexes and
        /// element strings. No duplicate check is made, so merging the same box twice lists its
        /// targets twice.
        /// </summary>
        public void Merge(AcfDataBox dataBox)
		{
			_dataSet.Merge(dataBox._dataSet);

			foreach (var target in dataBox.Targets)
            {
				_targets.Add(target);
            }

            foreach (var annex in dataBox._annexes)
            {
                _annexes.Add(annex);
            }

            foreach (var element in dataBox._elements)
            {
                _elements.Add(element);
            }
		}

        public event Action<DataRow> RowBoxed
        {
            add { _rowBoxed += value; }
            // ReSharper disable once DelegateSubtraction
            remove { _rowBoxed -= value; }
        }

        public event Action<DataRow> RowUnboxed
        {
            add { _rowUnboxed += value; }
            // ReSharper disable once DelegateSubtraction
            remove { _rowUnboxed -= value; }
        }

        public Collection<AcfDataTableRowIdentifier> Targets
        {
            get { return _targets; }
        }

        //---------------------------- TARGET, ANNEX, DATASET ---------------------------//
        // TARGET => SOURCE

        // ADD EXTERNAL EXTENDED DATA
        public DataRow AddTarget(DataRow source)
        {
            // NEW TARGET SOURCE ROW
            var rowID = AcfDataLocalization.MakeIdentifier(source);

            // Returns null when this source row is already a target, so repeated calls copy
            // nothing and callers must handle null.
            if (_targets.Contains(rowID))
            {
                return null;
            }

            // The identifier stays in Targets even when AddRow copies nothing, for example when
            // CanAddRow refuses the row.
            _targets.Add(rowID);

            // A fresh schema info per call, which AddRow asks for the child tables of each copied
            // row.
            var schemaInfo = new AcfDataTableSchemaInfo();
            // CascadeInsert applies to the source row. Parents are added with Inherited, and
            // children are chosen using the attribute passed in.
            AddRow(schemaInfo, source, AcfDataForeignKeyConstraintAttribute.CascadeInsert);
            
            return rowID.FindDataRow(_dataSet);
        }
        
        // ANNEXES
        protected void AddAnnex(AcfDataAnnex annex)
        {
            // AcfDataAnnex does not override Equals, so Contains compares references and only the
            // very same instance is skipped.
            if (_annexes.Contains(annex)) return;

            _annexes.Add(annex);
        }

        protected AcfDataAnnex AddNewAnnex(DataRow definitionRow, Type bodyType, Object body)
        {
            var annex = new AcfDataAnnex
            {
                // ACTIVE ANNEX
                Definition = AcfDataLocalization.MakeIdentifier(definitionRow),
				BodyType = bodyType,
                Body = body
            };

            AddAnnex(annex);
            return annex;
        }

        //------------------------------- READ CONTENT OBJECTS -------------------------//
        public DataSet DataSet
        {
            get { return _dataSet; }
        }
        
        public IEnumerable<AcfDataAnnex> GetAnnexes()
        {
            return _annexes;
        }

        public IEnumerable<DataRow> GetTargetRows()
        {
            // The lookup is lazy, so each enumeration searches the current DataSet for every
            // target and reflects rows added after this call.
            return _targets.Select(rowIdentifier => rowIdentifier.FindDataRow(this.DataSet));
        }
        
        //------------------------------- GENERIC CONTENT OPERATIONS -------------------//
        protected void InvokeRowBoxedEvent(DataRow row)
        {
            // Copying the delegate into a local keeps an unsubscribe between the check and the
            // call from nulling it.
            var handler = _rowBoxed;
            if (handler != null) handler(row);
        }

        protected void InvokeRowUnboxedEvent(DataRow row)
        {
            var handler = _rowUnboxed;
            if (handler != null) handler(row);
        }

        /// <summary>
        /// Parents are handled depth first by recursion before the row itself, so a parent is in
        /// _dataSet before its child. Children are handled breadth first through the queue. A row
        /// whose primary key already selects a row in the target table is skipped together with its
        /// children, which ends cycles between related rows. Rows whose table is not an
        /// IAcfDataConstraintSource, or that CanAddRow rejects, are dropped without notice.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "System.Xml.Linq.XContainer.Elements")]
        protected void AddRow(AcfDataTableSchemaInfo schemaInfo, DataRow sourceRow, AcfDataForeignKeyConstraintAttribute attribute)
        {
			// ROW DEPENDENCIES (PARENT, CHILD, RELATED)
			var pendingRows = new Queue<DataRow>();
			pendingRows.Enqueue(sourceRow);

			while (pendingRows.Any())
			{
				var row = pendingRows.Dequeue();
				var sampleTable = row.Table;
				var constraintSource = sampleTable as IAcfDataConstraintSource;

				if (constraintSource != null && _canAddRow(row))
				{
					#region 1. PARENT ROWS => DEPENDENCIES

					foreach (var foreignKeyWithThisChild in constraintSource.ForeignKeyConstraints)
					{
						// 1.1 DO SKIP SOME CHILD DEPENDENCY ROWS
						if (!foreignKeyWithThisChild.Condition(row.ItemArray))
							continue;

						// 1.2 SELECT FOREIGN PARENT ROW : ROW.[FK COLUMNS] = PARENT.[PK COLUMNS]
						var fkValue = AcfDataLocalization.GetKeyValue(row, foreignKeyWithThisChild.Columns);

						// The identity flag of the parent table's primary key shapes the filter. A
						// parent table that is not a constraint source counts as non-identity.
						var parentSource = foreignKeyWithThisChild.Foreign.Table as IAcfDataConstraintSource;
						var selectParentByFkValue = AcfDataLocalization.MakeSelectByColumns(foreignKeyWithThisChild.Foreign.Columns,
							fkValue, (parentSource != null && parentSource.PrimaryKeyConstraint.IsIdentity));

						// An empty filter skips this foreign key, because DataTable.Select with an
						// empty filter would return every row.
						if (selectParentByFkValue == string.Empty) continue;
						// Only the first matching parent is used. When no parent matches, the
						// break ends the whole foreign key loop, so later foreign keys of this
						// table are not examined for this row.
						var parentDatas = foreignKeyWithThisChild.Foreign.Table.Select(selectParentByFkValue);

						// 1.3 NO PARENT FOUND => STOP LOOKING FOR PARENTS
                        if (parentDatas.Length == 0)
                            break;
                        
						// A ROW THAT IS ITS OWN PARENT WOULD RECURSE WITHOUT END
						if (parentDatas[0] == row) continue;

						// 1.4 PARENT FOUND
						// => RECURSIVELY ADD PARENT WITH RULE INHERITED
						AddRow(schemaInfo, parentDatas[0], AcfDataForeignKeyConstraintAttribute.Inherited);
					}

					#endregion

					#region 2. NEW SOURCE ROW TABLE
					
					// 2.1 CURRENT TARGET TABLE
					var targetTableIndex = sampleTable.DataSet.Tables.IndexOf(sampleTable);

					// 2.2 KEY VALUE
					var pkValue = AcfDataLocalization.GetKeyValue(row, constraintSource.PrimaryKeyConstraint.Columns);

					// 2.3 SELECT THIS ROW BY KEY VALUE
					var selectThisRowByPkValue = AcfDataLocalization.MakeSelectByColumns(constraintSource.PrimaryKeyConstraint.Columns,
						pkValue, constraintSource.PrimaryKeyConstraint.IsIdentity);

					// *. SELECT SOURCE FROM TARGET
					if (_dataSet.Tables[targetTableIndex].Select(selectThisRowByPkValue).Length <= 0)
                    {
						// NO CURRENT ROW IN TARGET
						// *. ADD THIS ROW TO TARGET
                        var copiedRow = _dataSet.Tables[targetTableIndex].Rows.Add(row.ItemArray);
                        // AcceptChanges marks the copy Unchanged rather than Added, so the target
                        // holds it as if it had been loaded.
                        copiedRow.AcceptChanges();

						// USER CUSTOM ADDING ACTION CALLBACK
						this.InvokeRowBoxedEvent(row);

						// 2.4 QUEUE CHILDREN
						var childTables = schemaInfo.GetChildTables(row.Table);
						// RowBoxed receives the source row, not the copy. Children come from the
						// source row's table and are queued only when this row was newly copied.
						var effectiveChildrenRows = AcfDataRelationship.GetEffectiveChildrenRows(childTables, row, attribute);
						foreach (var childRow in effectiveChildrenRows)
                        {
							pendingRows.Enqueue(childRow);
                        }
					}

					#endregion
				}
			}
        }

        private static void NoAction(DataRow row)
        {
            // DO NOTHING
        }

		//------------------------------ ABSTRACT FUNCTIONALITY ------------------------//
		protected virtual IEnumerable<IAcfElement> GetRootElementsCore()
		{
			// The base class yields no root elements.
			yield break;
		}

		/// <summary>
		/// Ignores the symbol table unless a subclass overrides this method.
		/// </summary>
		protected virtual IEnumerable<IAcfElement> GetRootElementsCore(IAcfSymbolicElementTable symbolTable)
		{
			return GetRootElementsCore();
		}

        /// <summary>
        /// The base class discards the data and GetAnnexedDataCore yields nothing, so annexed data
        /// is kept only by subclasses that override both methods.
        /// </summary>
        protected virtual void AddAnnexedDataCore(IAcfElement element, object data)
        {
        }

        protected virtual IEnumerable<object> GetAnnexedDataCore(IAcfElement element)
        {
            yield break;
        }

        protected virtual void AddElementDataCore(XElement data)
        {
            _elements.Add(data.ToString());
        }

        protected virtual IEnumerable<XElement> GetElementDataCore()
        {
            foreach (var databuffer in _elements)
            {
                // Each pass builds new XElement instances, so changes made to them are not stored
                // back.
                var data = XElement.Parse(databuffer);
                yield return data;
            }
        }

        /// <summary>
        /// Default CanAddRow handler that the constructor subscribes.
        /// </summary>
        public static bool AlwaysCan(DataRow row)
        {
			return true;
        }

        //------------------------------ INTERFACE IMPLEMENTATION ------------------------//
        public Guid Schema
        {
            get { return _schema; }
        }

        #region Implementation of IAcfEnvelope

        public IEnumerable<IAcfElement> GetRootElements()
        {
            // The lock covers only the call that creates the sequence. An iterator override runs
            // its body later, outside the lock, when the caller enumerates it.
            lock (this)
            {
                return GetRootElementsCore();
            }
        }

        public IEnumerable<IAcfElement> GetRootElements(IAcfSymbolicElementTable symbolTable)
        {
            lock (this)
            {
                return GetRootElementsCore(symbolTable);
            }
        }

        public IAcfAnnexedData CreateAnnexedData(Guid serviceId)
        {
            // The new object is not stored here, and callers attach it with AddAnnexedData.
            return new AcfAnnexedData(serviceId);
        }

        public void AddAnnexedData(IAcfElement element, IAcfAnnexedData data)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element"); // NOT LOCALIZED
            }

            lock (this)
            {
                AddAnnexedDataCore(element, data);
            }
        }

        public IEnumerable<IAcfAnnexedData> GetAnnexedData(IAcfElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element"); // NOT LOCALIZED
            }

            // OfType drops items of the Core sequence that do not implement IAcfAnnexedData
            // instead of throwing.
            lock (this)
            {
                // CAST RESULT TYPE
                return GetAnnexedDataCore(element).OfType<IAcfAnnexedData>();
            }
        }

        public void AddElementData(XElement data)
        {
            lock (this)
            {
                AddElementDataCore(data);
            }
        }

        public IEnumerable<XElement> GetElementData()
        {
            lock (this)
            {
                // CAST RESULT TYPE
                return GetElementDataCore().OfType<XElement>();
            }
        }

        #endregion
    }
}
