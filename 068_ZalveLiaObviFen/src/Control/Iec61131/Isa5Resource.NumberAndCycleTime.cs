/*
 * Exposes a resource's number, cycle time, error-detection flag, compile version, user/system
 * variables, interrupts and code memory usage by reading and writing the typed dataset rows `_row`
 * and `_propertiesRow`. Setters first compare against the current value, then call `DemandFeature`
 * with `EditResource`, and write only if that succeeds; `Number` and `IsDetectingErrors` do this
 * while holding `SyncRoot`. Changing `Number` also pushes the new value into matching imported
 * binding groups across every configuration from the thread's configuration provider. User/system
 * variables and interrupts are built from dataset rows filtered by this resource and the parent
 * configuration's `RefTarget`, then wrapped as proxies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading;
using System.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using System.Diagnostics;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using System.Globalization;
using System.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.ObviFen.Control;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.FeatureMatrix.Features.Control;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource : AcfResource, IIsa5Resource
    {
        #region Public properties

		/// <summary>
        /// Gets or sets the index property of the resource. Default value is zero.
        /// </summary>
        public int Number
        {
            [DebuggerStepThrough]
            get
            {
                // A null resource-number column reads as 0, so an unset resource and resource 0
                // look the same to callers.
                if (this._row.IsResourceNbNull())
                    return 0;
                return this._row.ResourceNb;
            }

            [DebuggerStepThrough]
            set
            {
                // Returning on an equal value skips the lock, the feature check, the binding-group
                // update and both notifications.
                if (value == Number) return;
                bool lockTaken = false;
                object syncRoot = SyncRoot;

                try
                {
                    // `lockTaken` is set only once the lock is actually held, so the finally block
                    // never exits a monitor it did not enter.
                    Monitor.Enter(syncRoot, ref lockTaken);
                    if (!DemandFeature(@"SetNumber", Acf61131Features.EditResource,
                        AcfFeatureArgs.Empty))
                        return;

                    // Imported binding groups are updated before the changing/changed
                    // notifications and the row write, so listeners already see consistent group
                    // numbers when told of the change.
                    UpdateImporetedBindingGroup(value);
                    NotifyPropertyChanging(@"Number");
                    this._row.ResourceNb = value;
                    NotifyPropertyChanged(@"Number");
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(syncRoot);
                }
            }
        }

        private void UpdateImporetedBindingGroup(int value)
        {
            // With no exported groups there is nothing another resource could import, so the
            // configuration walk is skipped.
            if (ExportedBindingGroups.Count == 0)
                return;

            List<long> groupIds = new List<long>();

            foreach (Isa5ExportedBindingGroup exportedBindingGroup in
                ExportedBindingGroups)
            {
                groupIds.Add(exportedBindingGroup.GroupId);
            }

            // If no configuration provider is registered for the thread, the imported groups keep
            // their old resource number.
            IAcfConfigurationCollectionProvider configurationProvider =
                        this.GetThreadElements<IAcfConfigurationCollectionProvider>()
                        .FirstOrDefault();

            if (configurationProvider != null)
            {
                // Every resource in every configuration is visited, including this one, and an
                // imported group is matched only by `GroupId`. For example, exporting groups 7 and
                // 9 updates each imported group with id 7 or 9 wherever it lives.
                IEnumerable<Isa5Resource> resources =
                    configurationProvider.Configurations.SelectMany(
                        conf => conf.Resources.Cast<Isa5Resource>());
                foreach (Isa5Resource resource in resources)
                {
                    foreach (Isa5ImportedBindingGroup importedBindingGroup
                        in resource.ImportedBindingGroups)
                    {
                        if (importedBindingGroup != null &&
                            groupIds.Contains(importedBindingGroup.GroupId))
                            importedBindingGroup.ResourceNumber = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the identifier for the referenced resource as defined by the database
        /// </summary>
        /// <value>
        /// This property is an integer that holds the value of resource ref.
        /// </value>
        public int RefResource
        {
            [DebuggerStepThrough]
            get
            {
                // This null check tests the resource-number column, not the ref-resource column,
                // before `RefResource` is read.
                if (this._row.IsResourceNbNull())
                    return 0;
                return this._row.RefResource;
            }
        }

        /// <summary>
        /// Gets the identifier for the referenced configuration as defined by the database.
        /// </summary>
        public int RefConfiguration
        {
            [DebuggerStepThrough]
            get { return _row.RefConfiguration; }
        }

        /// <summary>
        /// Gets the last modified date. 
        /// </summary>
        /// <value>
        /// This property holds the date of the last modification. 
        /// </value>
        public DateTime LastModifDate
        {
            [DebuggerStepThrough]
            get
            {
                // A null column maps to `DateTime.MinValue`; otherwise the stored value is
                // converted with `FromLastModifDate`.
                if (this._row.IsLastModifDateNull())
                    return DateTime.MinValue;
                return ProjectStructure.ResourcesRow.FromLastModifDate(this._row.LastModifDate);
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int CompilationVersionNumber
        {
            // Each read calls `UpdateCompileVersion` first, so the value is refreshed on every
            // access and not cached.
            get { return GetCompilationVersionNumberCore(); }
        }

        protected virtual int GetCompilationVersionNumberCore()
        {
            UpdateCompileVersion();
            return NumVersionCompil;
        }

        [TypeConverterAttribute(typeof(TimeSpanByCyTimeUnitConverter))]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.Boolean.ToString", Justification = "Not applicable."), SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not applicable."), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "ZalveLia.ObviFen.ProjectStructure.Resource_propertiesRow.set_DeErrors(System.Boolean)", Justification = "Not applicable."), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.Boolean.ToString", Justification = "Not applicable.")]
        public int CycleTime
        {
            [DebuggerStepThrough]
            get
            {
                // The getter always recomputes from the row and overwrites the `cycleTime` field,
                // so the field only mirrors the last value read or set.
                this.cycleTime = GetCycleTimeCore();
                return cycleTime;                
            }

            [DebuggerStepThrough]
            set
            {
                // The comparison reads `CycleTime`, which re-reads the rows, so it compares
                // against the stored value rather than the cached field.
                if (value == this.CycleTime) return;

                if (!DemandFeature(@"SetCycleTime", Acf61131Features.EditResource,
                    new AcfElementAndPropertyFeatureArgs(this, @"CycleTime")))
                    return;

                // The field is set before `SetCycleTimeCore`, so a negative value that then throws
                // still leaves it updated until the next read.
                this.cycleTime = value;
                SetCycleTimeCore(value);
            }
        }

        protected virtual void SetCycleTimeCore(int value)
        {
            // The changing notification fires before the range check, so a negative value raises
            // PropertyChanging and then throws without a matching PropertyChanged.
            NotifyPropertyChanging(@"CycleTime");
            if (value < 0)
                throw new ArgumentOutOfRangeException();

            // Only one of the two timing columns is non-zero after a write, which is what lets
            // `GetCycleTimeCore` pick the right one. For example, with units `ms` and value 20,
            // `CyUsTiming` becomes 0 and `CyTiming` becomes 20, and a read returns 20.
            switch (this.CycleTimeUnits)
            {
                case EnumCycleTimeUnits.µs:
                    this._propertiesRow.CyTiming = 0;
                    this._propertiesRow.CyUsTiming = value;
                    break;

                case EnumCycleTimeUnits.ms:
                // Any unit other than `µs` is stored as milliseconds.
                default:
                    this._propertiesRow.CyUsTiming = 0;
                    this._propertiesRow.CyTiming = value;
                    break;
            }

            NotifyPropertyChanged(@"CycleTime");
        }

        protected virtual int GetCycleTimeCore()
        {
            int result = 0;
            // A positive microsecond value wins over the millisecond value. With `CyUsTiming` 500
            // and `CyTiming` 10 the result is 500, and if both are null or not positive the result
            // is 0.
            if (!this._propertiesRow.IsCyUsTimingNull() && (this._propertiesRow.CyUsTiming > 0))
                result = this._propertiesRow.CyUsTiming;
            else
                if (!this._propertiesRow.IsCyTimingNull() && (this._propertiesRow.CyTiming > 0))
                    result = this._propertiesRow.CyTiming;

            return result;
        }

        /// <summary>
        /// Determines whether detecting errors.
        /// </summary>
        public bool IsDetectingErrors
        {
            [DebuggerStepThrough]
            get { return this._propertiesRow.DeErrors; }

            [DebuggerStepThrough]
            set
            {
                // Unlike the other setters, there is no equal-value shortcut and no property
                // change notification; the row is written whenever the feature check passes.
                bool lockTaken = false;
                object syncRoot = SyncRoot;

                try
                {
                    Monitor.Enter(syncRoot, ref lockTaken);
                    if (!DemandFeature(@"SetIsDetectingErrors", Acf61131Features.EditResource,
                        AcfFeatureArgs.Empty))
                        return;

                    this._propertiesRow.DeErrors = value;
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Gets the collection of user/system variables.
        /// </summary>
        [DisplayName(@"User/System Variable")]
        [ObviFenMenuIds.Iec61131.Resource.UserSystemVariableList]
        [ObviFen.FeatureMatrix.Features.Control.Iec61131.Acf61131ControlFeatures.AddUserSystemVariable]
        [ElementsHaveNamesOfSameCategoryDependency(@"UserSystemVariable")]
        public IEnumerable<IAcfVariable> UserSystemVariables
        {
            // Entries that are not `IIsa5Variable` give a null category and are left out.
            [DebuggerStepThrough]
            get { return Variables.Where(@var => (@var as IIsa5Variable)?.Category == Isa5VariableCategories.UserSystemVariable); }
        }

        /// <summary>
        /// Gets the initial user/system variables.
        /// </summary>
        protected internal IEnumerable<IAcfVariable> GetInitialUserSystemVariables()
        {
            // A resource without a row, or whose parent is not an `Isa5Configuration`, has no
            // user/system variables.
            if (this._row == null)
                return Enumerable.Empty<IAcfVariable>();

            Isa5Configuration configuration = this.Parent as Isa5Configuration;
            if (configuration != null)
            {
                ProjectStructure projectStructureDataSet = ((IIsa5DatabaseWrapper)this).GetDatabase();

                // Process the sharing of user variable system
                // Find the User_defined_system_variables affected to the configuration
                EnumerableRowCollection<ProjectStructure.User_defined_system_variablesRow> userSystemVariableRows =
                    projectStructureDataSet.User_defined_system_variables.Where(
                        UserDefinedSystemVariableRow => UserDefinedSystemVariableRow.RowState != DataRowState.Deleted &&
                        UserDefinedSystemVariableRow.RefTarget == configuration.GetRow().RefTarget);

                if (!userSystemVariableRows.Any())
                    return Enumerable.Empty<IAcfVariable>();
                
                #region Table Instance_of_user_defined_system_variablesDataTable management

                // Find the association to User_defined_system_variablesRow and resource
                EnumerableRowCollection<ProjectStructure.Instance_of_user_defined_system_variablesRow>
                    instancesOfUserSystemVariableRows = projectStructureDataSet.Instance_of_user_defined_system_variables
                        .Where(InstanceOfUserSystemVariableRow => InstanceOfUserSystemVariableRow.RowState != DataRowState.Deleted &&
                            InstanceOfUserSystemVariableRow.ResourcesRow == this._row);

                //If one inexistent association re-create the association
                foreach (ProjectStructure.User_defined_system_variablesRow searchRow in userSystemVariableRows)
                {
                    // Any definition without an instance for this resource gets one here, so the
                    // method changes the dataset as a side effect of reading. For example, with
                    // three definitions and one existing instance, two rows are added and three
                    // proxies are returned.
                    ProjectStructure.Instance_of_user_defined_system_variablesRow entry =
                        instancesOfUserSystemVariableRows.FirstOrDefault(userVa => userVa.User_defined_system_variablesRow == searchRow);

                    if (entry == null)
                    {
                        ProjectStructure.Instance_of_user_defined_system_variablesRow newInstanceOfUserSystemVariable =
                            projectStructureDataSet.Instance_of_user_defined_system_variables.
                            NewInstance_of_user_defined_system_variablesRow();

                        newInstanceOfUserSystemVariable.User_defined_system_variablesRow = searchRow;
                        newInstanceOfUserSystemVariable.ResourcesRow = this._row;
                        // The instance's `InitValue` is copied from the definition only when the
                        // definition has one.
                        if (!searchRow.IsInitValueNull())
                            newInstanceOfUserSystemVariable.InitValue = searchRow.InitValue;

                        projectStructureDataSet.Instance_of_user_defined_system_variables.AddInstance_of_user_defined_system_variablesRow(
                            newInstanceOfUserSystemVariable);
                    }
                }

                #endregion Table Instance_of_user_defined_system_variablesDataTable management

                // Create wrappers for instances
                instancesOfUserSystemVariableRows = projectStructureDataSet.Instance_of_user_defined_system_variables.
                    Where(InstanceOfUserSystemVariableRow => InstanceOfUserSystemVariableRow.RowState != DataRowState.Deleted &&
                        InstanceOfUserSystemVariableRow.ResourcesRow == this._row);

                // Instances whose definition does not belong to this configuration's target are
                // dropped. The sequence is deferred, so it reflects the dataset at the time it is
                // enumerated.
                IEnumerable<IAcfVariable> result = instancesOfUserSystemVariableRows
                    .Where(i=>userSystemVariableRows.Contains(i.User_defined_system_variablesRow))
                    .Select(InstanceOfUserSystemVariableRow => InstanceOfUserSystemVariableRow.GetWrapper().GetProxy());

                return result;
            }
            return Enumerable.Empty<IAcfVariable>();
        }

        public IIsa5ResourceInterrupt CreateInterrupt()
        {
            // The new part is created through `CreatePart` from the interface type and cast to
            // `IIsa5ResourceInterrupt`.
            return (IIsa5ResourceInterrupt)CreatePart(typeof(IIsa5ResourceInterrupt));
        }

        public IAcfCollection<IAcfVariable> Interrupts
        {
            // The collection is built on first access and cached in `_interrupts`; later reads
            // return the same instance.
            get { return this._interrupts ?? InitializeInterrupts(); }
        }

        private IAcfCollection<IAcfVariable> InitializeInterrupts()
        {
            // The add and remove feature ids passed here are the ones the collection uses to
            // govern adding and removing interrupts.
            this._interrupts = new Isa5Collection<IAcfVariable>(
                Isa5DeviceManagementFeatures.AddResourceInterrupt,
                Isa5DeviceManagementFeatures.RemoveResourceInterrupt,
                GetInitialInterrupts());

            // `PostInitializeChild` is called only after the collection holds its initial items.
            PostInitializeChild((IAcfNotifyChange)this._interrupts);

            return this._interrupts;
        }

        private IEnumerable<IAcfVariable> GetInitialInterrupts()
        {
            if (this._row == null)
                return Enumerable.Empty<IAcfVariable>();

            Isa5Configuration configuration = this.Parent as Isa5Configuration;
            if (configuration != null)
            {
                ProjectStructure projectStructureDataSet = ((IIsa5DatabaseWrapper)this).GetDatabase();

                var poueRows =
                    projectStructureDataSet.POUs.Where(PouRow => PouRow.RowState != DataRowState.Deleted);

                var interruptRows =
                    projectStructureDataSet.Interrupt.Where(InterruptRow => InterruptRow.RowState != DataRowState.Deleted);

                // Each instance row is joined to its program POU by `RefProg` = `RefPOUs` and to
                // its interrupt definition by `RefInterrupt`, all non-deleted. A row is kept only
                // when that POU belongs to this resource and the interrupt's `RefTarget` matches
                // the configuration's; an instance with no matching POU or interrupt drops out of
                // the inner joins.
                var result = projectStructureDataSet.Instance_of_Interrupt.Where(
                    InstanceInterruptRow => InstanceInterruptRow.RowState != DataRowState.Deleted).
                    Join(poueRows, InstanceInterruptRow => InstanceInterruptRow.RefProg, PouRow => PouRow.RefPOUs,
                    (InstanceInterruptRow, PouRow) => new { InstanceInterruptRow, PouRow }).Join(
                    interruptRows, instancePou => instancePou.InstanceInterruptRow.RefInterrupt, InterruptRow => InterruptRow.RefInterrupt,
                    (instancePou, InterruptRow) => new { InstancePou = instancePou, InterruptRow }).
                    Where(joined => joined.InstancePou.PouRow.ResourcesRow == this.GetRow() && joined.InterruptRow.RefTarget == configuration.GetRow().RefTarget).
                    Select(joined => ((IAcfVariable)joined.InstancePou.InstanceInterruptRow.GetWrapper().GetProxy()));

                return result;
            }
            return Enumerable.Empty<IAcfVariable>();
        }
        #endregion Public properties

		#region Common Properties

		/// <summary>
		/// Returns the Ram usage by Code
		/// </summary>
		public uint? MemoryUsageByCode
		{
			get
			{
				StringBuilder resultString = new StringBuilder(255);
				// The file path is the MTC generation directory, then the resource `Name`, then
				// `ENDING_LINKINFO_FILENAME`.
				string fileName = GetFileSystemPath(AcfFileSystemBindingKind.MtcGenerationPath).FullName + @"\" + Name + ENDING_LINKINFO_FILENAME;
				// The key `KEY_MEMORY_USAGE_CODE` is read from section `SECTION_MEMORY` into a
				// buffer of at most 255 characters, with an empty default when it is absent.
				int returnSize = Isa5Registry.GetPrivateProfileString(SECTION_MEMORY, KEY_MEMORY_USAGE_CODE, "", resultString, resultString.Capacity, fileName);

				uint value;
				// After a non-empty read, the first two characters are removed and the rest is
				// parsed as hexadecimal; an empty read or a failed parse returns null.
				if (returnSize > 0 && uint.TryParse(resultString.Remove(0, 2).ToString(), NumberStyles.HexNumber, null, out value))
				{
					return value;
				}

				return null;
			}
		}
        #endregion Common Properties
    }
}
