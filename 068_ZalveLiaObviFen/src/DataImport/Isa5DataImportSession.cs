/*
 * Imports the rows of an Isa5 data box into a destination project DataSet by specializing the
 * generic ACF import session. It rewrites row values before they are written, chooses which
 * existing POU row counts as equivalent, decides which rows may be added or deleted, and maps
 * source ancestors onto destination rows. ImportParameterized drives one run per owner: it checks
 * the database version and target compatibility, imports each element, then raises TargetImported
 * and RowImported while reporting progress. Rows added along the way are queued for collection
 * sync, POU body sync, binding-group remapping and RowImported. Close later applies the deferred
 * binding-group fixes and the body and collection syncs, then saves each owner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.Vsc;
using ZalveLia.Acf.VsxBase.Vsc;
using ZalveLia.ObviFen.Build;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61499;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Utilities;
using log4net;
using Element = ZalveLia.Acf.AcfSymbolicElement;
using PouCategory = ZalveLia.Acf.Control.AcfPouCategory;
using PouIECtype = ZalveLia.Acf.Control.Iec61131.AcfPouIecType;
using ResVariableImportExport = ZalveLia.Workbench.Globalization.ResVariableImportExport;
using SymbolKind = ZalveLia.Acf.Control.Iec61131.AcfSymbolKind;
using SymbolScope = ZalveLia.Acf.Control.Iec61131.AcfSymbolScope;

namespace ZalveLia.ObviFen.DataImport
{
	public class Isa5DataImportSession : AcfDataImportSession, IIsa5DataImportSession
	{
	    /// <summary>
	    /// One table name serves lookups in both Source and Destination, so the data type
	    /// pre-treatments and CanAddDefinitionTypeRow depend on both datasets naming their data
	    /// type table the same way.
	    /// </summary>
	    private const string DefinitionTypeTableName = "Definition type";
	    /// <summary>
	    /// Symbols and parameter rows keep their data type reference in RefDefType. Definition type
	    /// and Fields rows keep it in RefDefType1. The pre-treatments resolve the column index by
	    /// name and write 0 there when the type cannot be matched.
	    /// </summary>
	    private const String RefDefTypeColumnName = "RefDefType";
        private const String RefDefType1ColumnName = "RefDefType1";
        /// <summary>
        /// Collects collection additions stacked by AnyRowAdded. They are applied in one pass when
        /// Close calls Sync, after the POU bodies have been synced.
        /// </summary>
        private readonly Isa5DataImportCollectionSync _collectionSync;
        /// <summary>
        /// Kept apart from _collectionSync because CanDeleteAnyRow syncs it right after each Stack
        /// call. Removals therefore take effect at once, while additions wait for Close.
        /// </summary>
        private readonly Isa5DataImportCollectionSync _collectionRemoveSync;
        /// <summary>
        /// Holds POU body annexes stacked by StackPouAnnexes against the new destination POU row.
        /// They are applied in Close before the collection sync.
        /// </summary>
        private readonly Isa5PouBodySync _pouBodySync;
        /// <summary>
        /// Annexes read once from the data box at construction. They are grouped by definition only
        /// when GetDefinitionMap is first called.
        /// </summary>
        private readonly IEnumerable<AcfDataAnnex> _annexes;
        /// <summary>
        /// Stays null until GetDefinitionMap builds it, and is then reused for the rest of the
        /// session.
        /// </summary>
        private Dictionary<AcfDataTableRowIdentifier, Collection<AcfDataAnnex>> _definitionMap;
        private readonly Isa5DataBox _envelope;
        /// <summary>
        /// Progress counters. _totalSteps is set in ImportParameterized, and only when a progress
        /// handler is attached. _steps advances on each SafeNotifyProgressionCallback and is capped
        /// at _totalSteps when reported.
        /// </summary>
        private int _totalSteps;
        private int _steps;
        /// <summary>
        /// Rows added by the base import, in add order. ImportParameterized dequeues them to raise
        /// RowImported, but only when RowImported has a subscriber, so the queue is not drained
        /// here otherwise.
        /// </summary>
        private Queue<DataRow> _importedRows = new Queue<DataRow>();
        /// <summary>
        /// Maps the group id stored on a source exported binding group to the different id actually
        /// written for it. The first mapping recorded for a source id is kept and later ones are
        /// ignored.
        /// </summary>
        private Dictionary<Int32, Int32> _bindingGroupIdMapping = new Dictionary<Int32, Int32>();
        /// <summary>
        /// Imported binding group ids that had no mapping when their row was pre-treated. Close
        /// retries them once every exported group has been written.
        /// </summary>
        private List<int> _listExistImportedGroupId = new List<int>();

		/// <summary>
		/// The base session is given the box's DataSet as Source, so Source and _envelope.DataSet
		/// refer to the same data seen through different members.
		/// </summary>
		public Isa5DataImportSession(Isa5DataBox dataBox, DataSet destinationDataSet)
            : base(dataBox.DataSet, destinationDataSet) 
		{
            _envelope = dataBox;
            _annexes = dataBox.GetAnnexes();

            _collectionSync = new Isa5DataImportCollectionSync();
            _collectionRemoveSync = new Isa5DataImportCollectionSync();
            _pouBodySync = new Isa5PouBodySync();

            // Delegates run in subscription order, so AnyRowAdded queues and syncs a new row
            // before the progress handler reports it. TargetImported always gets a handler here,
            // which ImportParameterized relies on when it raises the event without a null check.
            TargetImported += TargetImportedForProgressionCallBack;
            RowAdded += AnyRowAdded;
            RowAdded += AnyRowAddedForProgressionCallback;
            // CanAddRow and CanDeleteRow let the base import ask per row whether it may proceed;
            // the answers come from the rules in CanAddAnyRow and CanDeleteAnyRow.
            CanAddRow += CanAddAnyRow;
            CanDeleteRow += CanDeleteAnyRow;
		}

        /// <summary>
        /// Only does work while IsClosed is false, so CloseSession and Dispose can call it again
        /// without effect once it has closed.
        /// </summary>
        public override void Close()
        {
            if (IsClosed == false)
            {
                // Binding groups are fixed first, against the fully populated Destination.
                // Exported groups written after their imported counterparts can then still be
                // found through _bindingGroupIdMapping.
                ApplySpecializePostTreatmentImportedBindingGroups();

                // Bodies are synced before collections, then the base session closes. Saving comes
                // last so it persists the synced state.
                _pouBodySync.Sync();
                _collectionSync.Sync();

                base.Close();
                // GetOwners hands back a snapshot array, so changes to _owners during the save
                // loop do not disturb the iteration.
                foreach (IAcfOwnerParameters ownerParameters in GetOwners())
                {
                    if (ownerParameters != null && ownerParameters.Owner != null)
                    {
                        // A save is attempted for each owner with a non-null Owner, and the log
                        // line is written only when SaveAll reports true.
                        if (AcfVscOptions.SaveAll(ownerParameters.Owner))
                        {
                            AcfVscLogger.Log("SaveAll After Import", Acf.Vsc.AcfVscLogger.LogLevel.Info);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Maps a source row's ancestors onto the destination parent chain. Each helper associates
        /// the immediate source parent with destinationParentRow and, except for configurations,
        /// calls back into this method one level up. For example, a symbol under a POU associates
        /// the POU and then recurses with the POU, which maps its resource and then its
        /// configuration. Row types outside the five handled here throw NotImplementedException.
        /// </summary>
        protected override void AssociateAncestors(DataRow sourceRow, DataRow destinationParentRow)
		{
            if (sourceRow is ConfigurationsRow)
            {
                AssociateConfigurationAncestors((ConfigurationsRow)sourceRow, destinationParentRow);
            }
            else if (sourceRow is ResourcesRow)
            {
                AssociateResourceAncestors((ResourcesRow)sourceRow, destinationParentRow);
            }
            else if (sourceRow is POUsRow)
            {
                AssociatePouAncestors((POUsRow)sourceRow, destinationParentRow);
            }
            else if (sourceRow is SymbolsRow)
            {
                AssociateSymbolAncestors((SymbolsRow)sourceRow, destinationParentRow);
            }
            else if (sourceRow is Functions_and_FB_ParametersRow)
            {
                AssociateParameterAncestors((Functions_and_FB_ParametersRow)sourceRow, destinationParentRow);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only the POUs table gets custom equivalence resolution; every other table keeps the base
        /// rule.
        /// </summary>
        protected override DataRow SpecializeEquivalentRows(IAcfDataConstraintSource constraintSource, object[] rowValues,
            DataTable destinationTable, DataRow[] equivalentRows)
        {
            if (destinationTable == ((ProjectStructure) Destination).POUs)
            {
                return SpecializeEquivalentPouRows(constraintSource, rowValues, destinationTable, equivalentRows);
            }
            return base.SpecializeEquivalentRows(constraintSource, rowValues, destinationTable, equivalentRows);
        }

        /// <summary>
        /// Chooses the destination POU row to merge into. A resource-bound POU takes the first
        /// equivalent. A target-bound POU tries, in order: an equivalent linked to the resolved
        /// target id, the first equivalent when no destination target has the source target's name,
        /// an equivalent linked to that named target, and then any equivalent. Example: RefResource
        /// 0, source target resolves to RefTarget 7, and equivalent rows A (on target 7) and B (on
        /// target 9) give A at step 1.
        /// </summary>
        private DataRow SpecializeEquivalentPouRows(IAcfDataConstraintSource constraintSource, object[] rowValues,
            DataTable destinationTable, DataRow[] equivalentRows)
        {
            // A detached row is built only to read typed columns out of rowValues; it is never
            // added to the source table.
            POUsRow sourceRow = ((ProjectStructure) _envelope.DataSet).POUs.NewPOUsRow();
            sourceRow.ItemArray = rowValues;

            IEnumerable<POUsRow> rows = equivalentRows.Cast<POUsRow>();

            if (rows.Any())
                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - BEGIN: {0} equivalent POU " +
                                                            "row(s) found for {1}", rows.Count(), sourceRow.Name);
            else
                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - BEGIN: No equivalent POU " +
                                                            "row found for {0}", sourceRow.Name);

            // Check if the Pou is associated with a task or an alarm in the source.
            if (sourceRow.IsRefResourceNull() || sourceRow.RefResource != 0)
            {
                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - POU:{0} associated with a " +
                                                            "resource.", sourceRow.Name);
                // A null RefResource also counts as resource-bound, so only RefResource equal to 0
                // reaches the target-based merging below. The result is the first equivalent row,
                // or null when there is none.
                if (rows.Any() == false)
                {
                    LogManager.GetLogger(GetType()).Debug("SpecializeEquivalentPouRows - No Equivalent POU row return " +
                                                          "for " + sourceRow.Name);
                    return null;
                }

                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - Equivalent POU row found = " +
                                                            "{0}", rows.First().RefPOUs);

                return rows.First();
            }

            // The code from this point on is targeted on the merging behavior.
            TargetDataTable sourceTargetTable = ((ProjectStructure) _envelope.DataSet).Target;
            TargetDataTable destinationTargetTable = ((ProjectStructure) Destination).Target;

            TargetPOUListDataTable sourcePouTargetTable = ((ProjectStructure) _envelope.DataSet).TargetPOUList;
            TargetPOUListDataTable destinationPouTargetTable = ((ProjectStructure) Destination).TargetPOUList;

            // Check if a Pou is associated to a target in the source.
            EnumerableRowCollection<TargetPOUListRow> sourcePouTargetRows = sourcePouTargetTable.Where(
                row => row.RefPOU == sourceRow.RefPOUs);
            // When the source POU has no TargetPOUList entry, the target logic is skipped and the
            // first equivalent row or null is returned.
            if (sourcePouTargetRows.Any() == false)
            {
                LogManager.GetLogger(GetType()).Debug("SpecializeEquivalentPouRows - POU not associated with a target.");
                return rows.Any() ? rows.First() : null;
            }

            // Only the POU's first target link is used; any further links in the source are
            // ignored.
            TargetPOUListRow firstTargetPouRow = sourcePouTargetRows.First();

            // Resolve the target.
            Object[] values = new Object[sourcePouTargetTable.Columns.Count];
            // The values are copied so that ResolveForeignKeyValues can rewrite source keys into
            // destination keys without touching the source row. The resolved RefTarget can then be
            // compared with destination TargetPOUList rows.
            firstTargetPouRow.ItemArray.CopyTo(values, 0);
            IAcfDataConstraintSource targetPouConstraintSource = sourcePouTargetTable;
            ResolveForeignKeyValues(sourcePouTargetTable, values, targetPouConstraintSource.ForeignKeyConstraints);

            // This detached row exists only to read RefTarget from the resolved values with the
            // typed accessor.
            TargetPOUListRow resolvedTargetPouRow = ((ProjectStructure) _envelope.DataSet).TargetPOUList.NewTargetPOUListRow();
            resolvedTargetPouRow.ItemArray = values;

            // Step 1 of the resolution.
            // Check if the Pou is associated with a target in the destination.
            IEnumerable<POUsRow> destinationPouRows = (from pouRow in rows
                                                       join targetPouRow in destinationPouTargetTable
                                                        on pouRow.RefPOUs equals targetPouRow.RefPOU
                                                       select new {pouRow, targetPouRow})
                                                       .Where(a => a.targetPouRow.RefTarget == resolvedTargetPouRow.RefTarget)
                                                       .Select(a => a.pouRow);
            // Step 1 keeps only equivalent POUs whose destination TargetPOUList entry carries the
            // same resolved RefTarget id.
            if (destinationPouRows.Any())
            {
                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - Step1: Equivalent POU row " +
                                                            "found = {0}", destinationPouRows.First().RefPOUs);
                return destinationPouRows.First();
            }

            // Step 2 of the resolution.
            TargetRow sourceTargetRow = sourceTargetTable.First(targetRow => targetRow == firstTargetPouRow.TargetRow);
            // Step 2 looks for the source target by name in the destination, because the resolved
            // key may not exist there.
            TargetRow destinationTargetRow = destinationTargetTable.FirstOrDefault(targetRow => targetRow.Name == sourceTargetRow.Name);
            if (destinationTargetRow == null)
            {
                // With no destination target of that name and no equivalent POU, the POU cannot be
                // placed, so the import stops with an InvalidOperationException that names the
                // POU.
                if (rows.Any() == false)
                {
                    LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - Step2: " +
                                                                ImportExport.ErrorPouIncompatibleWithTarget,
                                                                sourceRow.Name);
                    throw new InvalidOperationException(String.Format(ImportExport.ErrorPouIncompatibleWithTarget, sourceRow.Name));
                }

                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - Step2: Equivalent POU row " +
                                                            "found = {0}", rows.First().RefPOUs);
                // When no target of that name exists but equivalent POUs do, the first one is
                // reused regardless of its target.
                return rows.First();
            }

            // Step 3 of the resolution.
            destinationPouRows = (from pouRow in rows
                                  join targetPouRow in destinationPouTargetTable on pouRow.RefPOUs equals targetPouRow.RefPOU
                                  select new { pouRow, targetPouRow })
                                  .Where(a => a.targetPouRow.TargetRow == destinationTargetRow)
                                  .Select(a => a.pouRow);
            // Step 3 compares with the destination target row found by name rather than with the
            // resolved key used in step 1.
            if (destinationPouRows.Any())
            {
                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - Step3: Equivalent POU row found = {0}", destinationPouRows.First().RefPOUs);
                return destinationPouRows.First();
            }

            // Step 4 of the resolution.
            if (rows.Any())
            {
                // Step 4 falls back to the first equivalent even though it sits on another target.
                // Null is returned only when no equivalent exists at all.
                LogManager.GetLogger(GetType()).DebugFormat("SpecializeEquivalentPouRows - Step4: Equivalent POU row found = {0}", rows.First().RefPOUs);
                return rows.First();
            }

            LogManager.GetLogger(GetType()).Debug("SpecializeEquivalentPouRows - Step4: No Equivalent POU row return for " + sourceRow.Name);
            return null;
        }
        
        /// <summary>
        /// Rejects null or empty values and a null row with argument exceptions. It then sends POU
        /// rows to their own transformation and every other row to the base.
        /// </summary>
        protected override void ApplySpecializeTransformation(object[] originalRowValues, DataRow newRow)
        {
            if (originalRowValues == null)
            {
                throw new ArgumentNullException("originalRowValues");
            }

            if (originalRowValues.Length == 0)
            {
                throw new ArgumentException("Array is empty", "originalRowValues");
            }

            if (newRow == null)
            {
                throw new ArgumentNullException("newRow");
            }

            if (newRow is POUsRow)
            {
                ApplySpecializeTransformationPouRow(originalRowValues, newRow as POUsRow);
            }
            else
            {
                base.ApplySpecializeTransformation(originalRowValues, newRow);
            }
        }

        /// <summary>
        /// Only the Order column is transformed. A null Order stays null, and any other value is
        /// negated, so Order 3 becomes -3 and -2 becomes 2.
        /// </summary>
        private void ApplySpecializeTransformationPouRow(object[] originalRowValues, POUsRow newPouRow)
        {
            // The detached source row gives typed and null-aware access to the original Order
            // value.
            POUsRow originalPouRow = ((ProjectStructure) _envelope.DataSet).POUs.NewPOUsRow();
            originalPouRow.ItemArray = originalRowValues;

            // Special processing for imported POU from old formats.
            if (originalPouRow.IsOrderNull())
            {
                newPouRow.SetOrderNull();
            }
            else
            {
                newPouRow.Order = -1*originalPouRow.Order;
            }
        }

        /// <summary>
        /// Runs before a source row's values are written and may change rowValues in place. Device
        /// instances, I/O symbols, symbols, project rows and both binding group kinds return their
        /// own answer and skip the base pre-treatment. Parameters, definition types, fields and
        /// configurations only adjust values and then fall through to the base.
        /// </summary>
        protected override bool ApplySpecializePreTreatment(DataRow rootRow, DataRow sourceRow, object[] rowValues)
        {
            if (sourceRow is Instance_of_deviceRow)
            {
                return ApplySpecializePreTreatmentInstanceOfDeviceRow((Instance_of_deviceRow)sourceRow, rowValues);
            }

            if (sourceRow is _I_O_SymbolsRow)
            {
                return ApplySpecializePreTreatmentIOSymbolsRow((_I_O_SymbolsRow)sourceRow, rowValues);
            }

            if (sourceRow is SymbolsRow)
            {
                return ApplySpecializePreTreatmentSymbolsRow(rootRow, (SymbolsRow)sourceRow, rowValues);
            }

            if (sourceRow is Functions_and_FB_ParametersRow)
            {
                // No return here: the parameter row falls through the remaining checks, none of
                // which match it, to the base pre-treatment.
                ApplySpecializePreTreatmentForDataTypeOfParametersRow((Functions_and_FB_ParametersRow)sourceRow, rowValues);
            }

            if (sourceRow is ProjectRow)
            {
                return ApplySpecializePreTreatmentProjectRow((ProjectRow) sourceRow, rowValues);
            }

            if (sourceRow is ExportedBindingGroupsRow)
            {
                return ApplySpecializePreTreatmentExportedBindingGroupsRow((ExportedBindingGroupsRow)sourceRow, rowValues);
            }

            if (sourceRow is ImportedBindingGroupsRow)
            {
                return ApplySpecializePreTreatmentImportedBindingGroupsRow((ImportedBindingGroupsRow)sourceRow, rowValues);
            }

            if (sourceRow is Definition_typeRow)
            {
                ApplySpecializePreTreatmentForDataTypeOfDefinitionTypeRow((Definition_typeRow)sourceRow, rowValues);
            }

            if (sourceRow is FieldsRow)
            {
                ApplySpecializePreTreatmentForDataTypeOfFieldsRow((FieldsRow)sourceRow, rowValues);
            }

            if (sourceRow is ConfigurationsRow)
            {
                ApplySpecializePreTreatmentForConfigurationsRow((ConfigurationsRow)sourceRow, rowValues);
            }

            return base.ApplySpecializePreTreatment(rootRow, sourceRow, rowValues);
        }

        /// <summary>
        /// Rewrites an imported binding group's GroupId when its source id was remapped while
        /// exported groups were pre-treated. Example: mapping {3 → 9} turns GroupId 3 into 9 and
        /// copies ResourceNumber from the destination exported group 9's resource. With no mapping
        /// yet, the id is remembered for Close.
        /// </summary>
        private bool ApplySpecializePreTreatmentImportedBindingGroupsRow(ImportedBindingGroupsRow importedBindingGroupsRow, object[] rowValues)
        {
            int resNumberColIndex = importedBindingGroupsRow.Table.Columns.IndexOf(importedBindingGroupsRow.Table.Columns["ResourceNumber"].ColumnName);
            int grpIdColIndex = importedBindingGroupsRow.Table.Columns.IndexOf(importedBindingGroupsRow.Table.Columns["GroupId"].ColumnName);
            DataTable exportedGroupsTable = Destination.Tables["ExportedBindingGroups"];

            // The cast assumes the GroupId value is a boxed Int32 and throws InvalidCastException
            // on any other type.
            Int32 impGroupId = (Int32)rowValues[grpIdColIndex];

            if (_bindingGroupIdMapping.ContainsKey(impGroupId))
            {
                impGroupId = _bindingGroupIdMapping[impGroupId];
                rowValues[grpIdColIndex] = impGroupId;

                // The destination exported group is found by the remapped id. If none exists yet,
                // ResourceNumber keeps its imported value.
                ExportedBindingGroupsRow exportedGroupsRow = exportedGroupsTable.Rows.Cast<ExportedBindingGroupsRow>().Where(r => r.GroupID == impGroupId).FirstOrDefault();
                if (exportedGroupsRow != null)
                {
                    rowValues[resNumberColIndex] = exportedGroupsRow.ResourcesRow.ResourceNb;
                }
            }
            else
            {
                _listExistImportedGroupId.Add(impGroupId);
            }
            // Imported binding groups are never rejected here and never reach the base
            // pre-treatment.
            return true;
        }
        /// <summary>
        /// Compares the id stored on the source row with the id about to be written. Example:
        /// source GroupID 3 with value 9 records 3 → 9, and equal ids record nothing. Only the
        /// first mapping for a source id is kept.
        /// </summary>
        private bool ApplySpecializePreTreatmentExportedBindingGroupsRow(ExportedBindingGroupsRow exportedBindingGroupsRow, object[] rowValues)
        {
            int impGroupId = exportedBindingGroupsRow.GroupID;
            int grpIdColIndex = exportedBindingGroupsRow.Table.Columns.IndexOf(exportedBindingGroupsRow.Table.Columns["GroupID"].ColumnName);
            Int32 resGroupId = (Int32)rowValues[grpIdColIndex];

            if (impGroupId != resGroupId && _bindingGroupIdMapping.ContainsKey(impGroupId) == false)
            {
                _bindingGroupIdMapping.Add(impGroupId, resGroupId);
            }

            return true;
        }

        /// <summary>
        /// Retries imported groups deferred during pre-treatment, and does nothing when no id was
        /// ever remapped. Only destination rows with RefResource below 0 are considered on both
        /// sides. A matching row takes the exported group's id and resource number.
        /// </summary>
        private void ApplySpecializePostTreatmentImportedBindingGroups()
        {
            if (_bindingGroupIdMapping.Count > 0)
            {
                foreach (Int32 groupId in _listExistImportedGroupId)
                {
                    DataTable importedGroupsTable = Destination.Tables["ImportedBindingGroups"];
                    // Each deferred id is looked up again in the destination, so duplicate ids in
                    // _listExistImportedGroupId only repeat the same assignments.
                    IEnumerable<ImportedBindingGroupsRow> importedGroupsRows = importedGroupsTable.Rows.Cast<ImportedBindingGroupsRow>().Where(gr => gr.GroupId == groupId && gr.RefResource < 0);
                    foreach (ImportedBindingGroupsRow importedGroupsRow in importedGroupsRows)
                    {
                        int newGroupId;
                        // Ids with no mapping are left unchanged; being on the deferred list does
                        // not guarantee a remap.
                        if (_bindingGroupIdMapping.TryGetValue(importedGroupsRow.GroupId, out newGroupId))
                        {
                            DataTable exportedGroupsTable = Destination.Tables["ExportedBindingGroups"];
                            ExportedBindingGroupsRow exporteGroupsRow = exportedGroupsTable.Rows.Cast<ExportedBindingGroupsRow>().Where(gr => gr.GroupID == newGroupId && gr.RefResource < 0).FirstOrDefault();
                            if (exporteGroupsRow != null)
                            {
                                importedGroupsRow.GroupId = exporteGroupsRow.GroupID;
                                importedGroupsRow.ResourceNumber = exporteGroupsRow.ResourcesRow.ResourceNb;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The DBVersion value to be written is replaced by a fixed string whatever the source
        /// holds. This happens after CheckDatabaseVersionCompatibility has compared the original
        /// versions.
        /// </summary>
        private bool ApplySpecializePreTreatmentProjectRow(ProjectRow sourceRow, object[] rowValues)
        {
            int dbVersionColIndex = sourceRow.Table.Columns.IndexOf("DBVersion");
            // synchronize data base version with 5.30
            rowValues[dbVersionColIndex] = "05.30.27";

            // A null or empty CamId is filled from the module text of Isa5Info.Cam5Id; a non-empty
            // CamId is kept.
            if (String.IsNullOrEmpty(sourceRow.CamId))
            {
                int camColIndex = sourceRow.Table.Columns.IndexOf("CamId");
                rowValues[camColIndex] = ((FeatureId)Isa5Info.Cam5Id).ModuleText;
            }

            return true;
        }

        /// <summary>
        /// Keeps NbOfChannels within the matching destination device's range, ignoring deleted
        /// device rows. An out-of-range value is always set to NbMaxChannel, even when it is below
        /// the minimum. Example: with min 1 and max 8, a value of 12 becomes 8 and a value of 0
        /// also becomes 8. Without a matching device the value stays as it is.
        /// </summary>
        private bool ApplySpecializePreTreatmentInstanceOfDeviceRow(Instance_of_deviceRow sourceRow, object[] rowValues)
        {
            int refDeviceColIndex = sourceRow.Table.Columns.IndexOf(sourceRow.Table.Columns["RefDevice"].ColumnName);
            int nbChannelsColIndex = sourceRow.Table.Columns.IndexOf(sourceRow.Table.Columns["NbOfChannels"]);
            // The RefDevice and NbOfChannels values are cast straight to int, so both columns must
            // hold boxed ints.
            int refDevice = (int)rowValues[refDeviceColIndex];
            DataTable destDataTable = Destination.Tables[sourceRow._I_O_deviceRow.Table.TableName];
            IEnumerable<_I_O_deviceRow> relatedIDevices = destDataTable.Rows.Cast<_I_O_deviceRow>().Where(r => r.RowState != DataRowState.Deleted);
            _I_O_deviceRow relatedDevice = relatedIDevices.FirstOrDefault(r => r.RefDevice == refDevice);

            if (relatedDevice != null)
            {
                if (((int)rowValues[nbChannelsColIndex] > relatedDevice.NbMaxChannel) ||
                    ((int)rowValues[nbChannelsColIndex] < relatedDevice.NbMinChannel))
                {
                    rowValues[nbChannelsColIndex]=relatedDevice.NbMaxChannel;
                }
            }
            return true;
        }

        /// <summary>
        /// Rejects an I/O symbol when the destination already holds more live I/O symbols for that
        /// device instance than the instance has channels. The test is strictly greater: with 8
        /// channels, 8 existing rows still pass and 9 fail. Without a matching destination instance
        /// the row passes.
        /// </summary>
        private bool ApplySpecializePreTreatmentIOSymbolsRow(_I_O_SymbolsRow sourceRow, object[] rowValues)
        {
            int refDeviceColIndex = sourceRow.Table.Columns.IndexOf(sourceRow.Table.Columns["RefDevice"].ColumnName);
            int refInstanceColIndex = sourceRow.Table.Columns.IndexOf(sourceRow.Table.Columns["RefInstance"]);

            int refDevice = (int)rowValues[refDeviceColIndex];
            int refInstance = (int)rowValues[refInstanceColIndex];

            DataTable iOSymbolterDataTable = Destination.Tables["I/O Symbols"];
            IEnumerable<_I_O_SymbolsRow> iOSymbolRows = iOSymbolterDataTable.Rows.Cast<_I_O_SymbolsRow>().Where(r => r.RowState != DataRowState.Deleted);

            DataTable instanceOfDeviceDataTable = Destination.Tables["Instance of device"];
            IEnumerable<Instance_of_deviceRow> relatedInstancesOfDevice = instanceOfDeviceDataTable.Rows.Cast<Instance_of_deviceRow>().Where(r => r.RowState != DataRowState.Deleted);
            Instance_of_deviceRow relatedDevice = relatedInstancesOfDevice.FirstOrDefault(r => r.RefDevice == refDevice && r.RefInstance == refInstance);

            if (relatedDevice != null)
            {
                if (iOSymbolRows.Count(r => r.RefInstance == refInstance && r.RefDevice == refDevice) > relatedDevice.NbOfChannels)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adjusts symbol wiring, then always checks the data type unless the row was rejected.
        /// Wiring is examined only when it is non-empty and the symbol has exactly one I/O channel
        /// row.
        /// </summary>
        private bool ApplySpecializePreTreatmentSymbolsRow(DataRow rootRow, SymbolsRow sourceRow, object[] rowValues)
        {
            if ((sourceRow.IsWiringNull() == false) && (sourceRow.Wiring.Length > 0))
            {
                int wiringColIndex = sourceRow.Table.Columns.IndexOf(sourceRow.Table.Columns["Wiring"].ColumnName);
                _I_O_SymbolsRow[] sourceIoSymbolsRows = sourceRow._GetI_O_SymbolsRows();

                if (sourceIoSymbolsRows.Length == 1)// a symbol can be associated to only one channel
                {
                    _I_O_deviceRow sourceIODeviceRow = sourceIoSymbolsRows[0]._I_O_deviceRow;
                    DataTable sourceDataTable = sourceIODeviceRow.Table;
                    // The destination table is taken at the source table's index, so this relies
                    // on Source and Destination listing their tables in the same order.
                    DataTable destDataTable = Destination.Tables[Source.Tables.IndexOf(sourceDataTable)];

                    object[] rowsValues = new object[sourceDataTable.Columns.Count];
                    sourceIODeviceRow.ItemArray.CopyTo(rowsValues, 0);

                    // Try to find the target of the informations one should import.
                    DataRow equivalentRow = FindEquivalentRow(sourceDataTable as IAcfDataConstraintSource, rowsValues, destDataTable);

                    if (equivalentRow != null && (equivalentRow) is _I_O_deviceRow)
                    {
                        _I_O_deviceRow destDeviceRow = (_I_O_deviceRow)(equivalentRow);

                        int nbChannels = destDeviceRow.NbMaxChannel;
                        // A channel position at or beyond the destination device's NbMaxChannel
                        // does not fit. Example: PhysicalOrder 8 on a device with 8 channels does
                        // not fit. An I/O-variable symbol is rejected outright, while any other
                        // kind keeps the row and loses its wiring.
                        if (sourceIoSymbolsRows[0].PhysicalOrder >= nbChannels)
                        {
                            if (sourceRow.RefVarInstance == ((int) SymbolKind.IoVariable))
                            {
                                return false;
                            }
                            rowValues[wiringColIndex] = string.Empty;
                        }
                    }

                    // When the import root is a symbol or a POU, the wiring is always dropped. The
                    // dropped value is reported through the progress callback with the symbol name
                    // as {0} and the wiring as {1}.
                    if (rootRow is SymbolsRow || rootRow is POUsRow)
                    {
                        int nameColIndex = sourceRow.Table.Columns.IndexOf(sourceRow.Table.Columns["Name"].ColumnName);

                        string wire = string.Format(ResVariableImportExport.IGNORING + " " + Viewpoints_Dictionary.Wiring + "={1}", rowValues[nameColIndex], sourceRow.Wiring);
                        
                        if(ProgressionCallback != null)
                        {
                            // The message is reported at _totalSteps of _totalSteps and does not
                            // advance _steps.
                            ProgressionCallback(this, new AcfSessioinProgressEventArgs(_totalSteps, _totalSteps, wire));
                        }
                        rowValues[wiringColIndex] = string.Empty; 
                    }
                }
                
            }
            // Reached for every symbol that was not rejected, whether or not wiring was touched.
            ApplySpecializePreTreatmentForDataTypeOfSymbolsRow(sourceRow, rowValues);

            return true;
        }

        /// <summary>
        /// Only symbols of kind Acf are checked. RefDefType becomes 0 when the source has no data
        /// type with that id, or when the destination has no live data type with the same name
        /// (case-insensitive, current culture) and the same CRC. A type named "Motor" with CRC 42
        /// matches "MOTOR"/42 but not "Motor"/43.
        /// </summary>
        private void ApplySpecializePreTreatmentForDataTypeOfSymbolsRow(SymbolsRow sourceRow, object[] rowValues)
        {
            int refDefTypeColIndex = sourceRow.Table.Columns.IndexOf(RefDefTypeColumnName);

            if (sourceRow.RefVarInstance == (int) SymbolKind.Acf)
            {
                // The data type is looked up in Source, because RefDefType is still a source key
                // at this point.
                DataTable destTable = Source.Tables[DefinitionTypeTableName];
                IEnumerable<Definition_typeRow> sourceDataTypeRows = destTable.Rows.Cast<Definition_typeRow>();
                Definition_typeRow dataTypeRefSource = sourceDataTypeRows.FirstOrDefault(d => d.RefDefType == sourceRow.RefDefType);

                if (dataTypeRefSource == null) // The data type doesn't exist.
                {
                    rowValues[refDefTypeColIndex] = 0;
                    return;
                }

                // ImportSession source / desti
                bool isValidDataType = Destination.Tables[DefinitionTypeTableName].Rows.Cast<Definition_typeRow>().Where(r => r.RowState != DataRowState.Deleted)
                    .Any(d => String.Equals(d.Name, dataTypeRefSource.Name, StringComparison.CurrentCultureIgnoreCase) && d.CRC == dataTypeRefSource.CRC);

                if (isValidDataType == false)
                {
                    rowValues[refDefTypeColIndex] = 0;
                }
            }
        }

        /// <summary>
        /// Applies the same Acf-only data type rule as for symbols to function and function block
        /// parameters, clearing RefDefType to 0 when no compatible destination type exists.
        /// </summary>
        private void ApplySpecializePreTreatmentForDataTypeOfParametersRow(Functions_and_FB_ParametersRow sourceRow, object[] rowValues)
        {
            int refDefTypeColIndex = sourceRow.Table.Columns.IndexOf(RefDefTypeColumnName);

            if (sourceRow.RefParamInstance == (int)SymbolKind.Acf)
            {
                DataTable destTable = Source.Tables[DefinitionTypeTableName];
                IEnumerable<Definition_typeRow> sourceDataTypeRows = destTable.Rows.Cast<Definition_typeRow>();
                Definition_typeRow dataTypeRefSource = sourceDataTypeRows.FirstOrDefault(d => d.RefDefType == sourceRow.RefDefType);

                if (dataTypeRefSource == null) // The data type doesn't exist.
                {
                    rowValues[refDefTypeColIndex] = 0;
                    return;
                }

                // ImportSession source / desti
                bool isValidDataType = Destination.Tables[DefinitionTypeTableName].Rows.Cast<Definition_typeRow>().Where(r => r.RowState != DataRowState.Deleted)
                    .Any(d => String.Equals(d.Name, dataTypeRefSource.Name, StringComparison.CurrentCultureIgnoreCase) && d.CRC == dataTypeRefSource.CRC);

                if (isValidDataType == false)
                {
                    rowValues[refDefTypeColIndex] = 0;
                }
            }
        }

        /// <summary>
        /// A null or zero RefDefType1 is left alone. Otherwise an unknown source type clears it to
        /// 0. A referenced type with Output access is kept without any destination check, and any
        /// other type must match a live destination type by name and CRC.
        /// </summary>
        private void ApplySpecializePreTreatmentForDataTypeOfDefinitionTypeRow(Definition_typeRow sourceRow, object[] rowValues)
        {
            if (sourceRow.IsRefDefType1Null() || sourceRow.RefDefType1 == 0)
            {
                return;
            }

            int refDefTypeColIndex = sourceRow.Table.Columns.IndexOf(RefDefType1ColumnName);

            DataTable destTable = Source.Tables[DefinitionTypeTableName];
            IEnumerable<Definition_typeRow> sourceDataTypeRows = destTable.Rows.Cast<Definition_typeRow>();
            Definition_typeRow dataTypeRefSource = sourceDataTypeRows.FirstOrDefault(d => d.RefDefType == sourceRow.RefDefType1);

            if (dataTypeRefSource == null) // The data type doesn't exist.
            {
                rowValues[refDefTypeColIndex] = 0;
                return;
            }

            // A null access is treated like any non-Output access, so the destination must already
            // hold a compatible type.
            if (dataTypeRefSource.IsRefTypeAccessNull() || dataTypeRefSource.RefTypeAccess != (int) AcfSymbolScope.Output)
            {
                // ImportSession source / desti
                bool isValidDataType = Destination.Tables[DefinitionTypeTableName].Rows.Cast<Definition_typeRow>().Where(r => r.RowState != DataRowState.Deleted)
                    .Any(d => String.Equals(d.Name, dataTypeRefSource.Name, StringComparison.CurrentCultureIgnoreCase) && d.CRC == dataTypeRefSource.CRC);

                if (isValidDataType == false)
                {
                    rowValues[refDefTypeColIndex] = 0;
                }
            }
        }

        /// <summary>
        /// Uses the same rule as for definition types on a field's RefDefType1, but without the
        /// early return for null or zero. An id of 0 with no matching source type is written back
        /// as 0.
        /// </summary>
        private void ApplySpecializePreTreatmentForDataTypeOfFieldsRow(FieldsRow sourceRow, object[] rowValues)
        {
            int refDefTypeColIndex = sourceRow.Table.Columns.IndexOf(RefDefType1ColumnName);

            DataTable destTable = Source.Tables[DefinitionTypeTableName];
            IEnumerable<Definition_typeRow> sourceDataTypeRows = destTable.Rows.Cast<Definition_typeRow>();
            Definition_typeRow dataTypeRefSource = sourceDataTypeRows.FirstOrDefault(d => d.RefDefType == sourceRow.RefDefType1);

            if (dataTypeRefSource == null) // The data type doesn't exist.
            {
                rowValues[refDefTypeColIndex] = 0;
                return;
            }

            if (dataTypeRefSource.IsRefTypeAccessNull() || dataTypeRefSource.RefTypeAccess != (int)AcfSymbolScope.Output)
            {
                // ImportSession source / desti
                bool isValidDataType = Destination.Tables[DefinitionTypeTableName].Rows.Cast<Definition_typeRow>().Where(r => r.RowState != DataRowState.Deleted)
                    .Any(d => String.Equals(d.Name, dataTypeRefSource.Name, StringComparison.CurrentCultureIgnoreCase) && d.CRC == dataTypeRefSource.CRC);

                if (isValidDataType == false)
                {
                    rowValues[refDefTypeColIndex] = 0;
                }
            }
        }

        /// <summary>
        /// A null Order is replaced by 0; an existing Order is kept.
        /// </summary>
        private void ApplySpecializePreTreatmentForConfigurationsRow(ConfigurationsRow sourceRow, object[] rowValues)
        {
            if (sourceRow.IsOrderNull())
            {
                int orderColIndex = sourceRow.Table.Columns.IndexOf(sourceRow.Table.Columns["Order"].ColumnName);
                rowValues[orderColIndex] = 0;
            }
        }

        /// <summary>
        /// Maps the source project onto the destination parent. Recursion stops here.
        /// </summary>
        private void AssociateConfigurationAncestors(ConfigurationsRow configurationRow, DataRow destinationParentRow)
		{
            ProjectRow sourceProjectRow = configurationRow.GetOwner();
            AssociateDestinationRow(sourceProjectRow, destinationParentRow);
		}

        /// <summary>
        /// Maps the source configuration, then climbs to the project. The cast assumes
        /// destinationParentRow is a configuration row.
        /// </summary>
        private void AssociateResourceAncestors(ResourcesRow resourceRow, DataRow destinationParentRow)
		{
            ConfigurationsRow sourceConfigurationRow = resourceRow.GetOwner();
            AssociateDestinationRow(sourceConfigurationRow, destinationParentRow);
            AssociateAncestors(sourceConfigurationRow, ((ConfigurationsRow)destinationParentRow).GetOwner());
		}

        /// <summary>
        /// When the destination parent resolves to a resource, either directly or through a parent
        /// POU, and the source POU has a resource, the resource is mapped and the recursion climbs
        /// through it. For programs and function blocks the parent program or function block rows
        /// are also aligned. Otherwise only the POU's owner is mapped onto destinationParentRow.
        /// </summary>
        private void AssociatePouAncestors(POUsRow pouRow, DataRow destinationParentRow)
		{
            ResourcesRow tmpResource = (destinationParentRow is ResourcesRow) ?
                (ResourcesRow) destinationParentRow : (destinationParentRow is POUsRow) ?
                    ((POUsRow) destinationParentRow).ResourcesRow : null;

            if (tmpResource != null && pouRow.ResourcesRow != null)
            {
                AssociateDestinationRow(pouRow.ResourcesRow, tmpResource);

                if (pouRow.GetProgramFunctionFunctionBlockRow() is Function_blocksRow ||
                    pouRow.GetProgramFunctionFunctionBlockRow() is ProgramsRow)
                {
                    // GetProgramFunctionBlockParentRow only accepts program or function block
                    // rows, and the type check just above guarantees that.
                    DataRow lhsParentRow = GetProgramFunctionBlockParentRow(pouRow.GetProgramFunctionFunctionBlockRow());
                    DataRow rhsParentRow = ((destinationParentRow is POUsRow) ?
                        ((POUsRow)destinationParentRow).GetProgramFunctionFunctionBlockRow() :
                            null);

                    bool isLhsParentVoid = ((lhsParentRow == null) && (rhsParentRow != null));
                    bool isRhsParentVoid = ((lhsParentRow != null) && (rhsParentRow == null));
                    bool areBothParentsUnvoid = ((lhsParentRow != null) && (rhsParentRow != null));
                    
                    if(isLhsParentVoid)
                    {
                        // With no source parent but a destination parent, key {0} in the
                        // destination parent's table is mapped onto the destination parent's
                        // primary key, so references to 0 resolve to that row.
                        AcfDataTableRowIdentifier identifier = new AcfDataTableRowIdentifier(destinationParentRow.Table.DataSet.Tables.IndexOf(destinationParentRow.Table), new object[] { 0 });

                        IAcfDataConstraintSource constraintSource = (IAcfDataConstraintSource)destinationParentRow.Table;

                        object[] value = AcfDataLocalization.GetKeyValue(destinationParentRow, constraintSource.PrimaryKeyConstraint.Columns);                        
                        AssociateDestinationKey(identifier, value);
                    }
                    else if(isRhsParentVoid)
                    {
                        // With a source parent but no destination parent, the source parent is
                        // mapped to key {0}.
                        AssociateDestinationKey(AcfDataLocalization.MakeIdentifier(lhsParentRow), new object[] { 0 });
                    }
                    else if (areBothParentsUnvoid)
                    {
                        AssociateDestinationRow(lhsParentRow, rhsParentRow);
                    }
                }
                // Recurses with the resource row so AssociateResourceAncestors maps the
                // configuration and project above it.
                AssociateAncestors(pouRow.ResourcesRow, tmpResource.GetOwner());
            }
            else
            {
                DataRow sourceParentRow = pouRow.GetOwner();
                AssociateDestinationRow(sourceParentRow, destinationParentRow);
            }
		}

        /// <summary>
        /// Returns the parent row of a function block or program, which may be null. Any other row
        /// type throws ArgumentException.
        /// </summary>
        private static DataRow GetProgramFunctionBlockParentRow(DataRow programFunctionBlockRow)
        {
            var functionBlockRow = programFunctionBlockRow as Function_blocksRow;
            if (functionBlockRow != null)
            {
                return functionBlockRow.Function_blocksRowParent;
            }

            var defaultProgramRow = programFunctionBlockRow as ProgramsRow;

            if (defaultProgramRow != null)
            {
                return defaultProgramRow.ProgramsRowParent;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Maps the symbol's owner onto destinationParentRow, then climbs from that parent's own
        /// owner. Only POU or resource parents are supported; anything else throws
        /// NotSupportedException.
        /// </summary>
        private void AssociateSymbolAncestors(SymbolsRow symbolRow, DataRow destinationParentRow)
		{
            DataRow sourceRow = symbolRow.GetOwner();
            AssociateDestinationRow(sourceRow, destinationParentRow);

            DataRow newParentRow;
            if (destinationParentRow is POUsRow)
            {
                newParentRow = ((POUsRow)destinationParentRow).GetOwner();
            }
            else if (destinationParentRow is ResourcesRow)
            {
                newParentRow = ((ResourcesRow)destinationParentRow).GetOwner();
            }
            else
            {
                throw new NotSupportedException();
            }

            AssociateAncestors(sourceRow, newParentRow);
		}

        /// <summary>
        /// Maps the owning POU and climbs from the destination POU's owner. The cast assumes the
        /// destination parent is a POU row.
        /// </summary>
        private void AssociateParameterAncestors(Functions_and_FB_ParametersRow parameterRow, DataRow destinationParentRow)
		{
            POUsRow sourceRow = parameterRow.GetOwner();
            AssociateDestinationRow(sourceRow, destinationParentRow);
            AssociateAncestors(sourceRow, ((POUsRow)destinationParentRow).GetOwner());
		}

        /// <summary>
        /// Decides per row whether the base import may add it. Rows from tables not listed here are
        /// always allowed. Device instances, user system variables and interrupts are refused when
        /// the import root is a POU.
        /// </summary>
        protected virtual bool CanAddAnyRow(DataRow rootRow, DataRow row)
		{
            // CanAdd<MyTable>Row and AnyRowAdded<MyTable>Row records
			if (row is _I_O_SymbolsRow)
			{
                return CanAddIOSymbolRow(rootRow, (_I_O_SymbolsRow)row);
			}

            if (row is Instance_of_deviceRow)
            {
                return CanAddInstanceOfDeviceRow(rootRow, (Instance_of_deviceRow)row);
            }

            if (row is TargetPOUListRow)
            {
                return CanAddTargetPouRow(rootRow);
            }

            if (row is Instance_of_user_defined_system_variablesRow)
            {
                return !(rootRow is POUsRow);
            }

            if (row is Instance_of_InterruptRow)
            {
                return !(rootRow is POUsRow);
            }

            // Data types are allowed freely under a project import, but only conditionally under
            // narrower roots.
            if (row is Definition_typeRow)
            {
                return CanAddDefinitionTypeRow(rootRow, (Definition_typeRow)row);
            }

            return true;
		}

        /// <summary>
        /// I/O symbols are refused when the import is rooted at a POU or a symbol, so channel
        /// assignments come only with device or higher-level imports.
        /// </summary>
        protected virtual bool CanAddIOSymbolRow(DataRow rootRow, _I_O_SymbolsRow row)
        {
            if (rootRow is POUsRow || rootRow is SymbolsRow)
            {
                return false;
            }

            return true;
        }

        private static bool CanAddInstanceOfDeviceRow(DataRow rootRow, Instance_of_deviceRow row)
        {
            return !(rootRow is POUsRow);
        }

        /// <summary>
        /// Target-to-POU links are always accepted; rootRow is not consulted.
        /// </summary>
        private static bool CanAddTargetPouRow(DataRow rootRow)
        {
            return true;
        }

        /// <summary>
        /// Under a non-project root, a data type with null or Output access may always be added.
        /// Any other access needs an existing live destination type with the same name
        /// (case-insensitive) and CRC, so the import never adds such types itself.
        /// </summary>
        private bool CanAddDefinitionTypeRow(DataRow rootRow, Definition_typeRow row)
        {
            if (rootRow is ProjectRow)
            {
                return true;
            }

            if ((row).IsRefTypeAccessNull() || row.RefTypeAccess == (int)AcfSymbolScope.Output)
            {
                return true;
            }

            return Destination.Tables[DefinitionTypeTableName].Rows.Cast<Definition_typeRow>().Where(r => r.RowState != DataRowState.Deleted)
                .Any(d => String.Equals(d.Name, row.Name, StringComparison.CurrentCultureIgnoreCase) && d.CRC == row.CRC);
        }

	    /// <summary>
	    /// Program, function, function block, resource property and ResIXDNet rows are never
	    /// deleted, and neither are I/O symbols under a POU import. Any other deletion is approved
	    /// after its element is removed from its collection at once.
	    /// </summary>
	    private bool CanDeleteAnyRow(DataRow rootRow, DataRow row)
		{
            if (row is Function_blocksRow || row is FunctionsRow || row is ProgramsRow ||
                row is Resource_propertiesRow || row is ResIXDNetRow)
            {
                return false;
            }

            if (rootRow is POUsRow && row is _I_O_SymbolsRow)
            {
                return false;
            }

            // Stack followed immediately by Sync applies the removal before the row is deleted,
            // independently of the add queue synced in Close.
            _collectionRemoveSync.Stack(row, RemoveFromCollection);
            _collectionRemoveSync.Sync();

            return true;
		}

        /// <summary>
        /// Runs for each row the base import adds, before the progress handler. The row is stacked
        /// for collection sync, given a fresh GUID and queued for RowImported, and then receives
        /// its table-specific follow-up.
        /// </summary>
        protected virtual void AnyRowAdded(DataRow rootRow, DataRow row, DataRow sourceRow)
        {
            _collectionSync.Stack(row, AddToCollection);
            
            ManageGenericGuid(row);

            _importedRows.Enqueue(row);

            // AnyRowAdded and AnyRowAdded<MyTable> records
            if (row is ProjectRow)
            {
                // Project rows always trigger the overwrite path, which replaces the destination's
                // defines and some data types.
                ProjectRowAdded((ProjectRow)row, (ProjectRow)sourceRow, DuplicateDefaultAction.Overwrite);
            }
            else if (row is SymbolsRow)
            {
                SymbolRowAdded(rootRow, (SymbolsRow)row);
            }
            else if (row is Functions_and_FB_ParametersRow)
            {
                ParameterRowAdded((Functions_and_FB_ParametersRow)row);
            }
            else if (row is POUsRow)
            {
                // sourceRow is the source POU. Its identifier is what keys the annex map.
                StackPouAnnexes((POUsRow)row, (POUsRow)sourceRow);
            }
            else if (row is ConfigurationsRow)
            {
                ConfigurationRowAdded((ConfigurationsRow)row);
            }
        }

        /// <summary>
        /// With Overwrite, the destination's Defines are deleted, then data types whose RefDataType
        /// is 4, 5 or 6 unless their access is Private or ReadWriteAccess (a null access is
        /// deleted). The source's data types, defines and targets are then imported as orphans
        /// under sourceProjectRow.
        /// </summary>
        private void ProjectRowAdded(ProjectRow projectRow, ProjectRow sourceProjectRow, DuplicateDefaultAction duplicateDefaultAction = DuplicateDefaultAction.Overwrite)
        {
            ProjectStructure projectStructure = (ProjectStructure)_envelope.DataSet;

            if (duplicateDefaultAction == DuplicateDefaultAction.Overwrite)
            {
                AcfDataTableSchemaInfo schemaInfo = new AcfDataTableSchemaInfo();
                DataTable destinationTable = this.Destination.Tables["Defines"];
                // The list is materialized first so deleting rows does not change the collection
                // being enumerated.
                List<DataRow> rowsToDelete = destinationTable.Rows.Cast<DataRow>().ToList();

                DeleteRows(schemaInfo, sourceProjectRow, rowsToDelete);

                destinationTable = this.Destination.Tables[DefinitionTypeTableName];
                // Deleted rows are filtered out, and the list is reused so only data type rows
                // reach the second DeleteRows call.
                List<DataRow> rowsWithNonDeterministicForeignKeys = destinationTable.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();
                rowsToDelete.Clear();

                foreach (Definition_typeRow rowWithNonDeterministicForeignKey in rowsWithNonDeterministicForeignKeys.Where(r => r is Definition_typeRow))
                {
                    if (rowWithNonDeterministicForeignKey != null)
                    {
                        if (rowWithNonDeterministicForeignKey.IsRefDataTypeNull() == false)
                        {
                            int refDataType = rowWithNonDeterministicForeignKey.RefDataType;
                            if (refDataType == 4 || refDataType == 5 || refDataType == 6)
                            {
                                if (rowWithNonDeterministicForeignKey.IsRefTypeAccessNull())
                                {
                                    rowsToDelete.Add(rowWithNonDeterministicForeignKey);
                                }
                                else
                                {
                                    switch(rowWithNonDeterministicForeignKey.RefTypeAccess)
                                    {
                                        case (int)AcfSymbolScope.Private:
                                        case (int)AcfSymbolScope.ReadWriteAccess:
                                            // Here continue moves to the next data type row, so
                                            // Private and ReadWriteAccess types survive.
                                            continue;
                                        default:
                                            rowsToDelete.Add(rowWithNonDeterministicForeignKey);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                DeleteRows(schemaInfo, sourceProjectRow, rowsToDelete);
            }

            // Order matter : import the Definition type rows first, then the Non deterministic foreign keys rows of Defines and finally the Target related tables.
            ImportOrphanDefinitionTypeRows(projectStructure.Definition_type.Cast<DataRow>(), sourceProjectRow);
            ImportOrphanRows(projectStructure.Defines.Cast<DataRow>(), sourceProjectRow, DuplicateDefaultAction.Skip);
            ImportOrphanRows(projectStructure.Target.Cast<DataRow>(), sourceProjectRow, DuplicateDefaultAction.Skip);
        }

	    /// <summary>
	    /// Only when the setting asks for data types to travel with devices: source defines and
	    /// data types with Output access are imported with Overwrite under the first source project
	    /// row. Each set is imported only when non-empty.
	    /// </summary>
	    private void ConfigurationRowAdded(ConfigurationsRow row)
	    {
	        // Import the DefineRows and Definition_type rows of type Output in case we are asked to export data type at the same time as the device.
            if (Isa5Settings.Current.ExportDataTypesWithExportDevice)
			{
				ProjectStructure projectStructure = (ProjectStructure)_envelope.DataSet;


				IEnumerable<DefinesRow> import = projectStructure.Defines.Where(r => (r.IsRefTypeAccessNull() == false && r.RefTypeAccess == (int)AcfSymbolScope.Output));
				if(import.Any())
				{
	                ImportOrphanRows(import.Cast<DataRow>(),
                        projectStructure.Project.FirstOrDefault(), DuplicateDefaultAction.Overwrite);
				}

				IEnumerable<Definition_typeRow> import2 = projectStructure.Definition_type.Where(r => (r.IsRefTypeAccessNull() == false && r.RefTypeAccess == (int)AcfSymbolScope.Output));
				if (import2.Any())
				{
	                ImportOrphanRows(import2.Cast<DataRow>(),
                        projectStructure.Project.FirstOrDefault(), DuplicateDefaultAction.Overwrite);
				}
			}
	    }

		/// <summary>
		/// Every imported symbol loses its group. Local (Private) symbols imported under a POU root
		/// also lose their wiring.
		/// </summary>
		private static void SymbolRowAdded(DataRow rootRow, SymbolsRow row)
        {
            ResetSymbolGroup(row);

            // Upon import, we must remove any wiring reference for local variable import (no wiring)
            // upon any Pou import.
            if(row.RefScope == (int)AcfSymbolScope.Private &&
                rootRow is POUsRow)
            {
                row.SetWiringNull();
            }
        }

        /// <summary>
        /// For a function POU, a parameter with ReadWriteAccess direction is renamed to the
        /// function's name; other parameters and POU types keep their names.
        /// </summary>
        private static void ParameterRowAdded(Functions_and_FB_ParametersRow row)
        {
            if (row.RefParDirection == (int)AcfSymbolScope.ReadWriteAccess)
            {
                if (row.POUsRow.RefPOUtype == (int)PouIECtype.Function)
                {
                    SynchronizeFunctionOutputParameterName(row);
                }
            }
        }

        /// <summary>
        /// Copies the POU name onto the parameter, and a null POU name gives a null parameter name.
        /// </summary>
        private static void SynchronizeFunctionOutputParameterName(Functions_and_FB_ParametersRow row)
        {
            // Same as the Function Name
            if (row.POUsRow.IsNameNull())
            {
                row.SetNameNull();
            }
            else
            {
                row.Name = row.POUsRow.Name;
            }
        }

        /// <summary>
        /// Gives the resource a new number when another resource in the library already uses its
        /// number, by taking the highest used number plus one. Example: used numbers {1, 2, 5} and
        /// an incoming 2 give 6, while an incoming 3 is kept. A configuration whose Root is not an
        /// Isa5Library throws InvalidCastException.
        /// </summary>
        private static void ResetResourceNumber(IIsa5Configuration configuration, Isa5Resource resource)
        {
            // Resource number must be reseted in the case of a multi configuration element.

            Isa5Library library = configuration.Root as Isa5Library;
            if (library == null)
            {
                throw new InvalidCastException();
            }

            var usedResNumbers = new List<int>();
            foreach (IAcfConfiguration config in library.Configurations)
            {
                foreach (Isa5Resource resx in config.Resources.Cast<Isa5Resource>())
                {
                    usedResNumbers.Add(resx.ResourceNb);
                }
            }

            if (usedResNumbers.Contains(resource.ResourceNb) == false)
            {
                return;
            }

            resource.ResourceNb = usedResNumbers.Max() + 1;
        }

        private static void ResetSymbolGroup(SymbolsRow row)
        {
            // Upon import, package are unsupported.
            row.RefGroup = 0;
        }

        /// <summary>
        /// Annexes are keyed by the source POU's identifier. Each one is stacked against the new
        /// destination row and applied when Close syncs _pouBodySync. A POU without annexes is left
        /// as is.
        /// </summary>
        private void StackPouAnnexes(POUsRow row, POUsRow pouRowOrigin)
        {
            AcfDataTableRowIdentifier identifier = AcfDataLocalization.MakeIdentifier(pouRowOrigin);

            if (GetDefinitionMap().ContainsKey(identifier) == false)
            {
                return;
            }

            Collection<AcfDataAnnex> annexes = GetDefinitionMap()[identifier];

            foreach (AcfDataAnnex annex in annexes)
            {
                _pouBodySync.Stack(row, annex);
            }
        }

        /// <summary>
        /// Tables that have an s_GUID column give each added row a new GUID, so the imported copy
        /// never shares the source's GUID. Other tables are left untouched.
        /// </summary>
        private static void ManageGenericGuid(DataRow row)
        {
            int guidColIndex = row.Table.Columns.IndexOf("s_GUID");
            if (guidColIndex == -1)
            {
                return;
            }

            row[guidColIndex] = Guid.NewGuid();

        }

        /// <summary>
        /// An element already in the binding list is skipped entirely. Otherwise the before and
        /// after hooks run around the Add and may remove the old or the new element.
        /// </summary>
        private void AddToCollection(IAcfCollection collection, IAcfElement elementToAdd)
        {
            if (collection.BindingList.Contains(elementToAdd) == false)
            {
                BeforeAddToCollection(collection, elementToAdd);

                collection.BindingList.Add(elementToAdd);

                AfterAddToCollection(collection, elementToAdd);
            }
        }

        /// <summary>
        /// Enforces single-device and single-resource limits before an add. Example: with one
        /// device present and multiple devices unsupported, Yes (or the Overwrite action) removes
        /// the existing device first. No returns here, the new device is added anyway, and
        /// AfterAddToCollection then removes it again because the count exceeds 1.
        /// </summary>
        private void BeforeAddToCollection(IAcfCollection collection, IAcfElement elementToAdd)
        {
            if (elementToAdd is IAcfConfiguration)
            {
                if (IsMutipleDevicesSupported(elementToAdd as IAcfServiceProviderElement) == false && collection.BindingList.Count == 1)
                {

                    DialogResult option = DialogResult.Yes;
                    // The user is asked only when the duplicate action is not Overwrite; Overwrite
                    // behaves as an implicit Yes.
                    if (this.DuplicateAction != AcfImportDuplicateAction.Overwrite)
                    {
                        option = MessageBox.Show(ImportExport.MessageMultipleDeviceNotSupportedOverwriteExisting,
                            ImportExport.ToolWindowCaption,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1);
                    }

                    if (option == DialogResult.No)
                    {
                        return;
                    }

                    collection.BindingList.RemoveAt(0);
                }
            }

            // Should only manage the case where multiple device is supported
            if (elementToAdd is IAcfResource)
            {
                // The resource collection's aggregator is used as the configuration both for the
                // feature check and for renumbering.
                var configuration = collection.Aggregator as IIsa5Configuration;
                if (IsMultipleResourcesSupported(configuration) == false && collection.BindingList.Count == 1)
                {
                    DialogResult option = DialogResult.Yes;
                    if (this.DuplicateAction != AcfImportDuplicateAction.Overwrite)
                    {
                        option = MessageBox.Show(ImportExport.MessageMultipleResourceNotSupportedOverwriteExisting,
                            ImportExport.ToolWindowCaption,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1);
                    }

                    // For resources a No leaves the existing resource in place. The new one is
                    // still renumbered and then removed by AfterAddToCollection.
                    if (option == DialogResult.Yes)
                    {
                        collection.BindingList.RemoveAt(0);
                    }
                }

                // Renumbering happens on every resource add, whether or not the user was asked.
                var resource = elementToAdd as Isa5Resource;
                if (resource != null)
                {
                    ResetResourceNumber(configuration, resource);
                }
            }
        }

        /// <summary>
        /// Removes the element just added when the single-device or single-resource limit is
        /// exceeded. This is what enforces a No answer from BeforeAddToCollection.
        /// </summary>
        private void AfterAddToCollection(IAcfCollection collection, IAcfElement elementToAdd)
        {
            if (elementToAdd is IAcfConfiguration)
            {
                if (IsMutipleDevicesSupported(elementToAdd as IAcfServiceProviderElement) == false && collection.BindingList.Count > 1)
                {
                    collection.BindingList.Remove(elementToAdd);
                }
            }
            if (elementToAdd is IAcfResource)
            {
                if (IsMultipleResourcesSupported(collection.Aggregator as IIsa5Configuration) == false && collection.BindingList.Count > 1)
                {
                    collection.BindingList.Remove(elementToAdd);
                }
            }
        }

        /// <summary>
        /// Multiple devices count as supported unless the element's feature matrix service exists
        /// and the permission built for the package's "Multiple Device" feature, with NoAccess as
        /// the access passed in, is not allowed. A missing service is logged as a warning.
        /// </summary>
        private static bool IsMutipleDevicesSupported(IAcfServiceProviderElement providerElement)
        {
            // By default, multiple devices are supported.
            bool isFeatureSupported = true;

            IAcfFeatureMatrix featureMatrix = providerElement.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;

            if (featureMatrix != null)
            {
                IAcfGlobalFeatureMatrix entireFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix();


                IAcfFeaturePermission multipleDeviceFeature = entireFeatureMatrix.New(
                    entireFeatureMatrix.New(
                        Isa5VsxFeatureDefinition.GuidIsa5VsxPkg,
                        "Multiple Device"),
                         AcfFeaturePermissionAccess.NoAccess
                        );

                if (multipleDeviceFeature != null)
                {
                    isFeatureSupported = multipleDeviceFeature.IsAllowed();
                }
            }
            else
            {
                Isa5Logger.Logger.Warn("FeatureMatrix Service not available.");
            }
            return isFeatureSupported;
        }

        /// <summary>
        /// Multiple resources count as supported unless the configuration's Info is an Isa5Target,
        /// in which case the target's TargetResource feature decides.
        /// </summary>
        private static bool IsMultipleResourcesSupported(IIsa5Configuration config)
        {
            if (config != null && config.Info is Isa5Target)
            {
                var target = (Isa5Target)config.Info;
                return target.IsFeatureSupported(Isa5TargetFeatureDefinition.TargetResource);
            }
            return true;
        }

        private static void RemoveFromCollection(IAcfCollection collection, IAcfElement elementToRemove)
        {
            collection.BindingList.Remove(elementToRemove);
        }

        /// <summary>
        /// Builds the annex map on the first call and caches it. Later calls return the same
        /// dictionary.
        /// </summary>
        protected Dictionary<AcfDataTableRowIdentifier, Collection<AcfDataAnnex>> GetDefinitionMap()
		{
			return this._definitionMap ?? InitializeDefinitionMap();
		}

		private Dictionary<AcfDataTableRowIdentifier, Collection<AcfDataAnnex>> InitializeDefinitionMap()
		{
			return this._definitionMap = CreateDefinitionMap();
		}

		/// <summary>
		/// Groups annexes by their Definition identifier, keeping the order in which they were
		/// read. Two annexes with the same definition end up in one collection.
		/// </summary>
		private Dictionary<AcfDataTableRowIdentifier, Collection<AcfDataAnnex>> CreateDefinitionMap()
		{
			Dictionary<AcfDataTableRowIdentifier, Collection<AcfDataAnnex>> result = new Dictionary<AcfDataTableRowIdentifier, Collection<AcfDataAnnex>>();

            foreach (AcfDataAnnex annex in this._annexes)
            {
                if (result.ContainsKey(annex.Definition) == false)
                {
                    Collection<AcfDataAnnex> annexes = new Collection<AcfDataAnnex>();
                    annexes.Add(annex);

                    result.Add(annex.Definition, annexes);
                }
                else
                {
                    result[annex.Definition].Add(annex);
                }
            }

			return result;
		}

        /// <summary>
        /// Import a list of independent rows to a specified row.
        /// </summary>
        /// <param name="rows">The rows.</param>
        /// <param name="rootRow">The row.</param>
        /// <param name="duplicateDefaultAction">The merge default action in cases of duplicates.</param>
        private void ImportOrphanRows(IEnumerable<DataRow> rows, DataRow rootRow, DuplicateDefaultAction duplicateDefaultAction)
        {
            // One schema info is shared by all rows. Each row is imported at Root level with its
            // own empty list of foreign children.
            AcfDataTableSchemaInfo schemaInfo = new AcfDataTableSchemaInfo();
            foreach (DataRow row in rows)
            {
                ImportRowCore(schemaInfo, ImportRowLevel.Root, rootRow, row, duplicateDefaultAction, new List<DataRow>());
            }
        }

        /// <summary>
        /// Import a list of independent Definition type rows to a specified row.
        /// </summary>
        /// <param name="rows">The rows.</param>
        /// <param name="rootRow">The row.</param>
        private void ImportOrphanDefinitionTypeRows(IEnumerable<DataRow> rows, DataRow rootRow)
        {
            AcfDataTableSchemaInfo schemaInfo = new AcfDataTableSchemaInfo();
            foreach (Definition_typeRow row in rows.Cast<Definition_typeRow>())
            {
                // A null access counts as Public, so only Output-access types overwrite
                // destination duplicates and all others are skipped.
                int refAccessType = row.IsRefTypeAccessNull() ? (int) AcfSymbolScope.Public : row.RefTypeAccess;
                ImportRowCore(schemaInfo, ImportRowLevel.Root, rootRow, row, 
                    refAccessType == (int)AcfSymbolScope.Output ? 
                        DuplicateDefaultAction.Overwrite : DuplicateDefaultAction.Skip, 
                    new List<DataRow>());

            }
        }

	    /// <summary>
	    /// Program and function block POUs are imported as child rows using the session's duplicate
	    /// action mapped to the base enum (Skip→Skip, CopyOf→New, Overwrite→Overwrite). Ask, and
	    /// any non-POU row, goes through the base behaviour.
	    /// </summary>
	    protected override void ImportForeignRow(AcfDataTableSchemaInfo schemaInfo, DataRow rootRow,
                                                 DataRow sourceRow, List<DataRow> foreignChildrenRows)
        {
            POUsRow pou = sourceRow as POUsRow;

            if (DuplicateAction != AcfImportDuplicateAction.Ask && 
                pou != null &&
                pou.GetWrapper().Category == PouCategory.ProgramFunctionBlock)
            {
                DuplicateDefaultAction duplicateDefaultAction;
                switch (DuplicateAction)
                {
                    case AcfImportDuplicateAction.Skip:
                        duplicateDefaultAction = DuplicateDefaultAction.Skip;
                        break;
                    case AcfImportDuplicateAction.CopyOf:
                        duplicateDefaultAction = DuplicateDefaultAction.New;
                        break;
                    case AcfImportDuplicateAction.Overwrite:
                        duplicateDefaultAction =  DuplicateDefaultAction.Overwrite;
                        break;
                    default:
                        // Reached only by an action value outside the three listed here, since Ask
                        // never enters this branch.
                        throw new InvalidOperationException("Unknown AcfImportDuplicateAction");
                }

                ImportRowCore(schemaInfo, ImportRowLevel.Child, rootRow,
                              sourceRow, duplicateDefaultAction,
                              foreignChildrenRows);
            }
            else
            {
                base.ImportForeignRow(schemaInfo, rootRow, sourceRow, foreignChildrenRows);
            }
        }

        /// <summary>
        /// Returns false when the source database version looks newer than the destination's.
        /// Either side missing a live project row returns true. Both datasets must be
        /// ProjectStructure, or InvalidCastException is thrown.
        /// </summary>
        private bool CheckDatabaseVersionCompatibility()
        {
            ProjectStructure destination = Destination as ProjectStructure;
            ProjectStructure source = Source as ProjectStructure;

            if (source == null)
            {
                throw new InvalidCastException("The Source is not a valid ProjectStructure");
            }

            if (destination == null)
            {
                throw new InvalidCastException("The Destination is not a valid ProjectStructure");
            }

            ProjectRow serverProjectRow = source.Project.FirstOrDefault();
            ProjectRow localProjectRow = destination.Project.FirstOrDefault(r => r.RowState != DataRowState.Deleted);

            if (serverProjectRow == null)
            {
                return true;
            }

            if (localProjectRow == null)
            {
                return true;
            }

            // serverDbVersion holds the destination's version and localDbversion the source's, and
            // the comparison below uses them in that sense.
            String serverDbVersion = localProjectRow.DBVersion;
            String localDbversion = serverProjectRow.DBVersion;

            String[] serverDbVersionSplit = serverDbVersion.Split('.');
            String[] localDbVersionSplit = localDbversion.Split('.');

            // A different number of segments is treated as incompatible, so "05.30" against
            // "05.30.27" returns false. Equal strings pass the loop and return true.
            if (localDbVersionSplit.Length != serverDbVersionSplit.Length)
            {
                return false;
            }

            // Segments are compared in order and the first one that differs numerically decides. The
            // result is false when that source segment is numerically greater than the matching destination
            // segment, e.g. "05.31.27" against "05.30.27". A segment that is not a number makes
            // UInt32.Parse throw.
            for (int i = 0; i < serverDbVersionSplit.Length; i++)
            {
                if (localDbVersionSplit[i] != serverDbVersionSplit[i])
                {
                    uint localVersionNumber = UInt32.Parse(localDbVersionSplit[i]);
                    uint serverDbVersionNumber = UInt32.Parse(serverDbVersionSplit[i]);

                    if (localVersionNumber > serverDbVersionNumber)
                    {
                        return false;
                    }                
                    if (localVersionNumber < serverDbVersionNumber)
                    {
                        return true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Occurs when a target has been imported.
        /// </summary>
        public event Action<IAcfElement, DataRow, DataRow> TargetImported;

        /// <summary>
        /// Occurs when a row has been imported.
        /// </summary>
        public event Action<IAcfElement, IAcfElement, DataRow> RowImported;

        /// <summary>
        /// Throws InvalidOperationException when the source's configuration and the destination's
        /// configuration use targets with different names. The check is skipped when the
        /// destination has no live project, no feature matrix, or allows the "Import Target
        /// Mismatch" permission. It is also skipped when either configuration cannot be pinned to
        /// exactly one.
        /// </summary>
        private void CheckTargetCompatibility(DataRow sourceRow, DataRow destParentRow)
        {
            ProjectStructure destProjectStructure = Destination as ProjectStructure;

            if (destProjectStructure == null)
            {
                throw new InvalidCastException("The Destination is not a valid ProjectStructure");
            }

            ProjectStructure sourceProjectStructure = Source as ProjectStructure;

            if (sourceProjectStructure == null)
            {
                throw new InvalidCastException("The Source is not a valid ProjectStructure");
            }

            ProjectRow projectRow = destProjectStructure.Project.FirstOrDefault(r => r.RowState != DataRowState.Deleted);

            if (projectRow == null)
            {
                // Virtual project have No target assigned.
                return;
            }

            IAcfFeatureMatrix featureMatrix = null;
            var serviceProvider = Isa5DataBox.GetWrapper(projectRow) as IAcfServiceProviderElement;
            if (serviceProvider != null)
            {
                featureMatrix = serviceProvider.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            }

            if (featureMatrix == null)
            {
                return;
            }

            IAcfGlobalFeatureMatrix entireFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix();

            IAcfFeaturePermission multipleDeviceFeature = entireFeatureMatrix.New(
                entireFeatureMatrix.New(
                    Isa5VsxFeatureDefinition.GuidIsa5VsxPkg,
                    "Import Target Mismatch"),
                     AcfFeaturePermissionAccess.NoAccess
                    );

            if (multipleDeviceFeature.IsAllowed() == true)
            {
                return;
            }

            // The source configuration is found from a project with exactly one configuration, a
            // configuration itself, or a resource's configuration; any other row leaves it null
            // and skips the check.
            ConfigurationsRow sourceRootConfiguration = null;
            if (sourceRow is ProjectRow)
            {
                var sourceProjectRow = (ProjectRow)sourceRow;
                if (sourceProjectRow.GetConfigurationsRows().Length == 1)
                {
                    sourceRootConfiguration = sourceProjectRow.GetConfigurationsRows()[0];
                }
            }
            else if (sourceRow is ConfigurationsRow)
            {
                sourceRootConfiguration = (ConfigurationsRow)sourceRow;
            }
            else if (sourceRow is ResourcesRow)
            {
                var sourceResourceRow = (ResourcesRow)sourceRow;
                sourceRootConfiguration = sourceResourceRow.ConfigurationsRow;
            }


            // A null destination parent uses the single live configuration of the whole
            // destination. A project parent uses its single live configuration, and a
            // configuration parent is used as is.
            ConfigurationsRow destinationConfiguration = null;
            if (destParentRow == null)
            {
                if (projectRow.GetConfigurationsRows().Count(c => c.RowState != DataRowState.Deleted) == 1)
                {
                    destinationConfiguration = destProjectStructure.Configurations.First(c => c.RowState != DataRowState.Deleted);
                }
            }
            else if (destParentRow is ProjectRow)
            {
                var destProjectRow = (ProjectRow)destParentRow;
                if (destProjectRow.GetConfigurationsRows().Count(c => c.RowState != DataRowState.Deleted) == 1)
                {
                    destinationConfiguration = destProjectRow.GetConfigurationsRows().First(c => c.RowState != DataRowState.Deleted);
                }
            }
            else if (destParentRow is ConfigurationsRow)
            {
                destinationConfiguration = (ConfigurationsRow)destParentRow;
            }

            if (sourceRootConfiguration == null || destinationConfiguration == null)
            {
                return;
            }

            if (sourceRootConfiguration.TargetRow.Name != destinationConfiguration.TargetRow.Name)
            {
                string exceptionString = string.Format(ImportExport.TargetMustMatchMessage, sourceRootConfiguration.TargetRow.Name, destinationConfiguration.TargetRow.Name);

                // The message is enriched from the source and destination targets' custom fields,
                // matched case-insensitively by name.
                TargetCustomFieldsRow[] localCustomFields = sourceRootConfiguration.TargetRow.GetTargetCustomFieldsRows();
                TargetCustomFieldsRow[] serverCustomFields = destinationConfiguration.TargetRow.GetTargetCustomFieldsRows();

                string[] lookAtCustomFields = { "CatalogId", "FWOSVersion" };

                string[] strCustumFields = new string[4];
                bool foundedCustomFields = true;

                int index = 0;
                // Slots fill in pairs: [0] source CatalogId, [1] destination CatalogId, [2] source
                // FWOSVersion, [3] destination FWOSVersion. A missing field on either side stops
                // the loop and keeps the plain message.
                for (int i = 0; i < lookAtCustomFields.Length && index < strCustumFields.Length; i++)
                {
                    TargetCustomFieldsRow matchingCustomField = localCustomFields.FirstOrDefault(cf => string.Equals(lookAtCustomFields[i], cf.FieldName, StringComparison.InvariantCultureIgnoreCase));
                    if (matchingCustomField == null)
                    {
                        foundedCustomFields = false;
                        break;
                    }
                    strCustumFields[index++] = matchingCustomField.Value;

                    matchingCustomField = serverCustomFields.FirstOrDefault(cf => string.Equals(lookAtCustomFields[i], cf.FieldName, StringComparison.InvariantCultureIgnoreCase));
                    if (matchingCustomField == null)
                    {
                        foundedCustomFields = false;
                        break;
                    }
                    strCustumFields[index++] = matchingCustomField.Value;
                }

                if (foundedCustomFields)
                {
                    // Only the part before the first dot is shown. Example: "3.2.1" gives "3",
                    // while "7" and ".5" stay whole because a dot at index 0 is not cut.
                    var sourceOS = strCustumFields[2].IndexOf('.');
                    var sourceOSString = strCustumFields[2];
                    if (sourceOS > 0)
                    {
                        sourceOSString = strCustumFields[2].Substring(0, sourceOS);
                    }
                    
                    var destOS = strCustumFields[3].IndexOf('.');
                    var destOSString = strCustumFields[3];
                    if (destOS > 0)
                    {
                        destOSString = strCustumFields[3].Substring(0, destOS);
                    }

                    exceptionString = string.Format(ImportExport.TargetMustMatchMessageForOutputWindow,
                        strCustumFields[0], sourceOSString, strCustumFields[1], destOSString);
                }
                throw new InvalidOperationException(exceptionString);
            }
        }

        /// <summary>
        /// Runs the import. A newer source database triggers a progress notice and a message box,
        /// then throws before anything is imported. Each owner's excluded rows are registered and
        /// each imported element is checked against its target, imported and announced. The rows it
        /// produced are then reported through RowImported.
        /// </summary>
        public void ImportParameterized()
        {
            if (CheckDatabaseVersionCompatibility() == false)
            {
                if(ProgressionCallback != null)
                {
                    ProgressionCallback(this,
                            new AcfSessioinProgressEventArgs(0, 1, ImportExport.MessageWarningMoreRecentVersion));
                }
                System.Windows.MessageBox.Show(ImportExport.MessageWarningMoreRecentVersion, 
                                ImportExport.ToolWindowCaption,
                                System.Windows.MessageBoxButton.OK,
                                       System.Windows.MessageBoxImage.Hand);
                throw new InvalidOperationException(ImportExport.MessageWarningMoreRecentVersion);
            }

            // When the session has a single owner with nothing chosen, every root element of the
            // envelope is imported.
            if (_owners.Count == 1 && _owners[0].ImportedElements.Count == 0)
            {
                _owners[0].ImportedElements.AddRange(_envelope.GetRootElements());
            }

            if(ProgressionCallback != null)
            {
                ProgressionCallback(this, new AcfSessioinProgressEventArgs(0, 1, ImportExport.ImportSessionStart));
            }
            
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // The total is 1 plus every row in the box minus each owner's excluded elements.
            // Example: tables with 10 and 5 rows and 2 exclusions give 14. It is computed only
            // when a progress handler is attached.
            _steps = 1; // The opening/closing of the dialog counts as one step.
            _totalSteps = 1;
            if(ProgressionCallback != null)
            {
                IEnumerable<DataTable> tables = _envelope.DataSet.Tables.Cast<DataTable>();
                foreach (DataTable table in tables)
                {
                    _totalSteps += table.Rows.Count;
                }
                foreach (IAcfOwnerParameters ownerParameters in _owners)
                {
                    _totalSteps -= ownerParameters.ExcludedElements.Count;
                }
            }

            try
            {
                foreach (IAcfOwnerParameters ownerParameters in _owners)
                {
                    // A null Owner imports under a null destination parent row.
                    DataRow owner = (ownerParameters.Owner != null) ? Isa5DataBox.GetWrappedRow(ownerParameters.Owner) : null;

                    foreach (IAcfElement excludedElement in ownerParameters.ExcludedElements)
                    {
                        DataRow excludedElementRow = Isa5DataBox.GetWrappedRow(excludedElement);
                        // Exclusions from every owner accumulate in ExcludedRows, so an owner
                        // processed later also excludes rows listed by earlier owners.
                        ExcludedRows.Add(excludedElementRow);
                    }

                    foreach (IAcfElement importedElement in ownerParameters.ImportedElements)
                    {
                        DataRow importedElementRow = Isa5DataBox.GetWrappedRow(importedElement);
                        // The target check runs before ImportTarget, so a mismatch throws before
                        // any row of that element is written.
                        CheckTargetCompatibility(importedElementRow, owner);
                        DataRow newTarget = ImportTarget(importedElementRow, owner, ownerParameters.DuplicateAction);
                        // TargetImported is raised with the owner element, the source row and the
                        // row returned by ImportTarget.
                        TargetImported(ownerParameters.Owner, importedElementRow, newTarget);

                        if (RowImported != null)
                        {
                            // Rows queued by AnyRowAdded during this element's import are drained
                            // here, so each RowImported call refers to rows of the element just
                            // imported.
                            while (_importedRows.Count > 0)
                            {
                                DataRow importedRow = _importedRows.Dequeue();
                                // When the row yields no collection provider, its own wrapper is
                                // used if the owner is null, or else the owner element.
                                IAcfElement collectionProvider = Isa5DataImportCollectionSync.GetRowCollectionProvider(importedRow);

                                if (collectionProvider == null)
                                {
                                    if (ownerParameters.Owner == null)
                                    {
                                        collectionProvider = Isa5DataBox.GetWrapper(importedRow) as IAcfSymbolicElement;
                                    }
                                    else
                                    {
                                        collectionProvider = ownerParameters.Owner;
                                    }
                                }

                                // The owner is preferred over the collection provider as the
                                // owning element.
                                IAcfElement owningProvider = ownerParameters.Owner ?? collectionProvider;

                                // Normally the ownerParameters.Owner is always there.  But in certain information only export,
                                // It can be null.
                                if (owningProvider != null && (owningProvider.Root is IAcfCamProject == false) && (owningProvider is IAcfProject == false)
                                    && Destination != null && Destination is ProjectStructure)
                                {
                                    // When the owning element neither sits in a CAM project nor is
                                    // itself a project, it is replaced by the wrapper of the
                                    // destination's live project row.
                                    var projectDb = ((ProjectStructure)Destination);
                                    var projectRow = projectDb.Project.FirstOrDefault(r => r.RowState != DataRowState.Deleted);
                                    owningProvider = Isa5DataBox.GetWrapper(projectRow) as IAcfSymbolicElement;
                                }

                                RowImported(owningProvider, collectionProvider, importedRow);
                            }
                        }
                    }
                }
                stopWatch.Stop();

                if(ProgressionCallback != null)
                {
                    string success = string.Format(ImportExport.ImportSessionSuccess, stopWatch.Elapsed);
                    ProgressionCallback(this, new AcfSessioinProgressEventArgs(_totalSteps, _totalSteps, success));
                    ProgressionCallback(this, new AcfSessioinProgressEventArgs(_totalSteps, _totalSteps, ImportExport.ImportSessionEnd));
                }
            }
            catch (ArgumentNullException argNullEx)
            {
                // Argument exceptions are reported through the progress callback with the
                // exception attached and are then swallowed. The ArgumentNullException handler
                // must come first because it derives from ArgumentException.
                if(ProgressionCallback != null)
                {
                    ProgressionCallback(this, new Isa5SessionProgressEventArgs(_totalSteps, _totalSteps, argNullEx.Message, argNullEx));
                }
            }
            catch (ArgumentException argEx)
            {
                if(ProgressionCallback != null)
                {
                    ProgressionCallback(this, new Isa5SessionProgressEventArgs(_totalSteps, _totalSteps, argEx.Message, argEx));
                }
            }
            catch (InvalidOperationException invEx)
            {
                // An InvalidOperationException, such as a target mismatch or an unplaceable POU,
                // is reported and rethrown to the caller.
                if(ProgressionCallback != null)
                {
                    ProgressionCallback(this, new AcfSessioinProgressEventArgs(_totalSteps, _totalSteps, invEx.Message));
                }
                throw;
            }

        }

        /// <summary>
        /// Symbol rows imported at root level are always merged with Update, whatever duplicate
        /// action was requested. Every other row keeps the action it was given.
        /// </summary>
        protected override void ImportRowCore(AcfDataTableSchemaInfo schemaInfo, ImportRowLevel level, DataRow rootRow,
            DataRow sourceRow, DuplicateDefaultAction duplicateAction, List<DataRow> foreignChildrenRows)
        {
            // Symbols are unconditionally updated
            if(level==ImportRowLevel.Root && sourceRow is SymbolsRow)
            {
                duplicateAction = DuplicateDefaultAction.Update;
            }

            base.ImportRowCore(schemaInfo, level, rootRow, sourceRow, duplicateAction, foreignChildrenRows);
        }

        /// <summary>
        /// Exposes the base RowAdded event through the interface by forwarding subscriptions to it.
        /// </summary>
        event Action<DataRow, DataRow, DataRow> IIsa5DataImportSession.RowAdded
        {
            add
            {
                base.RowAdded += value;
            }
            remove
            {
                base.RowAdded -= value;
            }
        }
       
        /// <summary>
        /// Each call adds a new owner entry, even for an owner already added. The caller fills the
        /// returned parameters before ImportParameterized runs.
        /// </summary>
        public IAcfOwnerParameters AddOwnerParameters(IAcfElement owner)
        {
            var ownerParameters = new Isa5OwnerParameters(owner);

            _owners.Add(ownerParameters);

            return ownerParameters;
        }

        /// <summary>
        /// Removes only the first entry that is the same instance as owner; an unknown owner is
        /// ignored.
        /// </summary>
        public void RemoveOwnerParameters(IAcfOwnerParameters owner)
        {
            for (int i = 0; i < _owners.Count; i++)
            {
                if (object.ReferenceEquals(_owners[i], owner))
                {
                    _owners.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot change _owners through it.
        /// </summary>
        public IEnumerable<IAcfOwnerParameters> GetOwners()
        {
            return _owners.ToArray();
        }

        private List<IAcfOwnerParameters> _owners = new List<IAcfOwnerParameters>();

        public IAcfEnvelope Envelope
        {
            get
            {
                return _envelope;
            }
        }

        /// <summary>
        /// Hides the base progress event. Every progress report in this session is raised on this
        /// event.
        /// </summary>
        public new event EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback;
        /// <summary>
        /// Reports an element imported under a different name. A missing wrapper or a name that
        /// differs only in case is not reported. Example: "Main" to "MAIN" is silent, while "Main"
        /// to "Main_1" is reported.
        /// </summary>
        private void TargetImportedForProgressionCallBack(IAcfElement owner, DataRow source, DataRow destination)
        {
            if (ProgressionCallback == null) return;
            IAcfSymbolicElement sourceDataRow = Isa5DataBox.GetWrapper(source) as IAcfSymbolicElement;
            IAcfSymbolicElement destinationDataRow = Isa5DataBox.GetWrapper(destination) as IAcfSymbolicElement;

            if (sourceDataRow == null || destinationDataRow == null) return;

            // If the same item is imported then do nothing.
            if (sourceDataRow.Name.ToUpper() == destinationDataRow.Name.ToUpper()) return;

            string toDisplay = string.Format(ImportExport.MessageElementImportedAs,
                sourceDataRow.Name, destinationDataRow.Name);

            SafeNotifyProgressionCallback(toDisplay);
        }

        /// <summary>
        /// Reports POU, resource and configuration additions by source name. Any other added row
        /// still sends an empty message, which advances _steps as well.
        /// </summary>
        private void AnyRowAddedForProgressionCallback(DataRow rootRow, DataRow newRow, DataRow sourceRow)
        {
            if (ProgressionCallback == null) return;
            string toDisplay = string.Empty;

            if (sourceRow is POUsRow)
            {
                var sourcePOU = sourceRow as POUsRow;
                string importedName = ((Element)sourcePOU.GetWrapper()).Name;
                toDisplay = string.Format(ImportExport.ImportStepPou, importedName);
            }
            else if (sourceRow is ResourcesRow)
            {
                var sourceResource = sourceRow as ResourcesRow;
                string importedName = ((Element)sourceResource.GetWrapper()).Name;
                toDisplay = string.Format(ImportExport.ImportStepResource, importedName);
            }
            else if (sourceRow is ConfigurationsRow)
            {
                var sourceConfiguration = sourceRow as ConfigurationsRow;
                string importedName = ((Element)sourceConfiguration.GetWrapper()).Name;
                toDisplay = string.Format(ImportExport.ImportStepDevice, importedName);
            }
            SafeNotifyProgressionCallback(toDisplay);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SafeNotifyProgressionCallback(string message)
        {
            try
            {
                // The step advances on every call and is capped at the total. Example: with a
                // total of 14, a 20th notification still reports 14 of 14.
                int step = Math.Min(_steps++, _totalSteps);
                ProgressionCallback(this, new AcfSessioinProgressEventArgs(step, _totalSteps, message));
            }
            catch (Exception ex)
            {
                // A failing progress handler is logged at Info and never interrupts the import.
                Isa5Logger.Logger.Info("Unhandled exception occured during the notification of the event.", ex);
            }
        }


		/// <summary>
		/// Another entry point to Close, so closing through the session interface runs the same
		/// deferred work.
		/// </summary>
		public void CloseSession()
		{
            Close();
		}

        /// <summary>
        /// Disposing the session performs the full Close, including the syncs and the save.
        /// </summary>
        public void Dispose()
        {
            CloseSession();
        }
    }
}
