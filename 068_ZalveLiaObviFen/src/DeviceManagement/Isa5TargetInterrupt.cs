namespace ZalveLia.ObviFen.DeviceManagement
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.ObviFen.Control;

    using InterruptRow = ZalveLia.ObviFen.ProjectStructure.InterruptRow;
    using TargetRow = ZalveLia.ObviFen.ProjectStructure.TargetRow;

    /// <summary>
    /// Represents an interruption of an Isa5 target.
    /// </summary>
    public class Isa5TargetInterrupt : AcfSymbolicElement, IIsa5TargetInterrupt, IIsa5DatabaseWrapper
    {
        // fields
        private InterruptRow _row;
        /// <summary>
        /// Cached wrapper for the interrupt's type; null means it is rebuilt from RefDefType on
        /// next access.
        /// </summary>
        private IAcfDataType _dataType;

        // state
        private AcfElementStatus _status;
        #region element methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5TargetInterrupt"/> class.
        /// </summary>
        public Isa5TargetInterrupt()
            : base(AcfFeatures.EditDevice)
        {
            // New interrupts start Active; SetParentCore moves the status to deleted when the
            // interrupt loses its parent.
            _status = (AcfElementStatus.Readable | AcfElementStatus.Modifiable | AcfElementStatus.Deletable);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:ZalveLia.Acf.AcfDisposableObject"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            _row = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Demand the specified features using the specified arguments.
        /// </summary>
        /// <param name="featureId">The feature to demand.</param>
        /// <param name="args">The arguments of the feature.</param>
        /// <returns><p><b>true</b> if the user rights allow using the feature <paramref name="featureId"/> with the arguments <paramref name="args"/>;otherwise <b>false</b>.</p></returns>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // When no arguments are given, this element is supplied so the rights check can
            // evaluate it.
            args = AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args;
            return Isa5Element.ProcessDemandFeature(featureId, args);
        }

        /// <summary>
        /// Retrieves the name of the interrupt.
        /// </summary>
        /// <returns>Name of the interrupt if found; otherwise <see cref="F:System.String.Empty"/>.</returns>
        protected override string GetNameCore()
        {
            return _row.IsNameNull() ? string.Empty : _row.Name;
        }

        /// <summary>
        /// Sets the name of the interrupt.
        /// </summary>
        /// <param name="newName">The new name.</param>
        protected override void SetNameCore(string newName)
        {
            // Change notifications bracket the row write so listeners see old and new values.
            NotifyPropertyChanging("Name");
            _row.Name = newName;
            NotifyPropertyChanged("Name");
        }

        /// <summary>
        /// Retrieves the comment of the interrupt.
        /// </summary>
        /// <returns>The comment if found; otherwise the base comment.</returns>
        protected override string GetCommentCore()
        {
            // A DBNull comment falls back to the base implementation instead of an empty string.
            return _row.IsSingleTextLineNull() ? base.GetCommentCore() : _row.SingleTextLine;
        }

        /// <summary>
        /// Sets the comment of the interrupt.
        /// </summary>
        /// <param name="comment">The comment.</param>
        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
        }

        /// <summary>
        /// Sets the row associated with this instance. The <b>Locker </b> is entered during the setting.
        /// </summary>
        /// <param name="Row">The row to associate to this instance.</param>
        internal void SetRow(InterruptRow Row)
        {
            lock (SyncRoot)
            {
                _row = Row;
            }
        }

        /// <summary>
        /// Gets the row associated with this instance.
        /// </summary>
        internal InterruptRow GetRow()
        {
            return _row;
        }

        #endregion

        /// <summary>
        /// Gets or sets the interrupt number.
        /// </summary>
        /// <value>The interrupt number.</value>
        public int Number
        {
            get
            {
                lock (SyncRoot)
                {
                    // A DBNull Number reads as 0, which cannot be told apart from a stored 0.
                    return _row.IsNumberNull() ? 0 : _row.Number;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    _row.Number = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the string size.
        /// </summary>
        /// <value>The string size.</value>
        public int StringSize
        {
            get
            {
                lock (SyncRoot)
                {
                    // A DBNull size reads as 0, which also means "no string length".
                    if (_row.IsStringSizeNull())
                    {
                        return 0;
                    }

                    return _row.StringSize;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    // Positive sizes are accepted only for a STRING type; 0 is always accepted and
                    // clears the size; negatives throw.
                    if (value > 0)
                    {
                        // Reading DataType here may build and cache the type wrapper as a side
                        // effect.
                        if (DataType.Name == "STRING")
                        {
                            _row.StringSize = value;
                        }
                        else
                        {
                            throw new InvalidOperationException("The DataType should be STRING to set the string size.");
                        }
                    }
                    else if (value < 0)
                    {
                        throw new ArgumentOutOfRangeException("StringSize", "StringSize should be positive number");
                    }
                    else
                    {
                        _row.StringSize = 0;
                    }
                }
            }
        }
        #region Variables.Parent methods

        /// <summary>
        /// Gets or sets the target containing the interrupt.
        /// </summary>
        public IIsa5Target Target
        {
            get
            {
                // An interrupt with no target reference reports null rather than searching the
                // table.
                if (_row.IsRefTargetNull())
                {
                    return null;
                }

                var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
                TargetRow targetRow = database.Target.FindByRefTarget(_row.RefTarget);

                // FindByRefTarget returns null for an unknown key; the target is then reported as
                // null.
                return targetRow == null ? null : targetRow.GetWrapper();
            }

            set
            {
                // Only the concrete Isa5Target is accepted, because its row supplies the key; null
                // or another implementation throws.
                var newTarget = value as Isa5Target;
                if (newTarget != null)
                {
                    _row.RefTarget = newTarget.GetRow().RefTarget;
                }
                else
                {
                    throw new ArgumentException("Invalid target");
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        public IAcfDataType DataType
        {
            get
            {
                return GetDataType();
            }

            set
            {
                SetDataType(value);
            }
        }
        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <returns>The database.</returns>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            ProjectStructure rc;

            lock (SyncRoot)
            {
                rc = (ProjectStructure)_row.Table.DataSet;
            }

            return rc;
        }

        #region ExtendableDataType implementation

        private IAcfDataType GetDataType()
        {
            // Lazy: the first read builds the wrapper from the row and subscribes to it.
            return _dataType ?? InitializeDataType();
        }

        private void SetDataType(IAcfDataType dataType)
        {
            // Setting the same instance again raises no notifications and skips the rights check.
            if (object.ReferenceEquals(dataType, _dataType))
            {
                return;
            }

            // Without the EditVariable right the call returns silently; the type is left
            // unchanged.
            if (!DemandFeature("SetDataType", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
            {
                return;
            }

            NotifyPropertyChanging("DataType");
            // The cached wrapper is dropped and unsubscribed first, so the next read rebuilds it
            // from the new RefDefType.
            ResetDataType();

            // Call internal working setter
            SetVariableDataType(dataType);

            NotifyPropertyChanged("DataType");
        }

        private IAcfDataType InitializeDataType()
        {
            _dataType = GetInitialVariableDataType();
            // These two locals are computed but never read.
            var typeCollection = FindSubpart<IAcfDataTypeCollectionProvider>(_dataType);
            var onlyDefinitionTypes = typeCollection == null || typeCollection.DataTypes.Any();
            // A string base type is wrapped in an Isa5StringType carrying StringSize; subscription
            // then targets the wrapper, not the base definition.
            if (_dataType.StandardDataType == AcfStandardDataType.String)
            {
                InitializeStringType(_dataType);
            }

            SubscribeToDataType(_dataType);

            return _dataType;
        }

        private void ResetDataType()
        {
            UnsubscribeFromDataTypeIfRequired(_dataType);
            _dataType = null;
        }

        private IAcfDataType GetInitialVariableDataType()
        {
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            var persistentDefinition = database.Definition_type.FindByRefDefType(_row.RefDefType);
            // An unknown RefDefType yields an undefined-type placeholder instead of null, so
            // DataType is never null.
            return persistentDefinition == null ? (IAcfDataType)new Isa5UndefinedDataType() : persistentDefinition.GetWrapper();
        }

        private void SetVariableDataType(IAcfDataType acfDataType)
        {
            int? explicitLength = null;
            if (acfDataType is Isa5StringType)
            {
                // The wrapper's length is kept and stored below once the row references the
                // string definition.
                explicitLength = ((Isa5StringType)acfDataType).Length;

                // The string wrapper is unwrapped to its base definition, which is what the row
                // references.
                acfDataType = ((Isa5StringType)acfDataType).EquivalentStringType;
            }

            if (acfDataType is Isa5DefinitionType)
            {
                var isa5Definition = acfDataType as Isa5DefinitionType;
                // The row stores only the definition key; the wrapper cache was reset before this
                // call.
                _row.RefDefType = isa5Definition.GetRow().RefDefType;
                if (acfDataType.StandardDataType == AcfStandardDataType.String)
                {
                    // Default values
                    StringSize = explicitLength ?? 80;

                    // Drop the wrapper cached while checking the type so it is rebuilt with the new size.
                    ResetDataType();
                }
                else
                {
                    // Non-string types must carry size 0; assigning 0 passes the STRING check in
                    // the StringSize setter.
                    StringSize = 0;
                }

            }
            else
            {
                throw new ArgumentException("Specified data type is not valid.");
            }
        }

        private IAcfStringType CreateStringType(IAcfDataType equivalent)
        {
            var type = new Isa5StringType();

            // The wrapper takes the current stored size, e.g. 80 for a newly typed STRING.
            type.Length = this.StringSize;
            type.EquivalentStringType = equivalent;
            return type;
        }

        private IAcfDataType InitializeStringType(IAcfDataType equivalent)
        {
            // Replaces the cached base type with the string wrapper.
            _dataType = CreateStringType(equivalent);
            PostInitializeChild(_dataType);
            return _dataType;
        }

        private void SubscribeToDataType(IAcfDataType dataType)
        {
            // Protect from subscribing twice:
            UnsubscribeFromDataTypeIfRequired(dataType);
            SubscribeToComponent(dataType);
        }

        private void UnsubscribeFromDataTypeIfRequired(IAcfDataType dataType)
        {
            if (dataType == null)
            {
                return;
            }

            UnsubscribeFromComponent(dataType);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is Isa5StringType)
            {
                OnStringTypePropertyChanged((Isa5StringType)sender, e);
            }
        }

        private void OnStringTypePropertyChanged(Isa5StringType stringType, PropertyChangedEventArgs e)
        {
            // Only the wrapper currently exposed as DataType pushes its length back to the row;
            // stale wrappers are ignored.
            var typeBeingEdited = ReferenceEquals(DataType, stringType);
            if (typeBeingEdited)
            {
                UpdateFromStringType(stringType);
            }
        }

        private void UpdateFromStringType(Isa5StringType stringType)
        {
            StringSize = stringType.Length;
        }

        #endregion
        #region AcfSymbolicElement methods


        /// <summary>
        /// Sets the parent of this part (without notification)
        /// </summary>
        /// <param name="newParent">The new parent.</param>
        protected override void SetParentCore(IAcfElement newParent)
        {
            // Detaching deletes the row; attaching adds it to the Interrupt table under the new
            // target.
            if (newParent == null)
            {
                DetachFromTarget();
            }
            else
            {
                AttachToTarget((Isa5Target)newParent);
            }

            // Compares against the old parent, so it must run before the base call replaces
            // Parent.
            if (this.Parent != null && newParent == null)
            {
                // unreferenced
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            // The base parent is updated after the row work, so a failing row operation leaves
            // Parent unchanged.
            base.SetParentCore(newParent);
        }

        #endregion
        #region Row parenting

        private void AttachToTarget(Isa5Target target)
        {
            // Only a detached row is added; a row already in a table keeps its current target
            // reference.
            if (_row.RowState != DataRowState.Detached)
                return;
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            _row.RefTarget = target.GetRow().RefTarget;

            // AddInterruptRow throws if the row belongs to another table, hence the detached check
            // above.
            database.Interrupt.AddInterruptRow(_row);
        }

        private void DetachFromTarget()
        {
            // The reference is cleared before Delete; an added row is removed outright, a stored
            // row is marked Deleted.
            _row.SetRefTargetNull();
            _row.Delete();
        }

        #endregion

    }

}
