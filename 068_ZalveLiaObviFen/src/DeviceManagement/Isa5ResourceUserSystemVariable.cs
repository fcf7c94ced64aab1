/*
 * Exposes a row of Instance_of_user_defined_system_variables as a variable of a resource, taking
 * name, comment, data type, read-only state and default initial value from the user-defined system
 * variable the row references through RefVariable. The instance keeps only its own initial value
 * text, in the row's InitValue column. A row must be supplied through SetRow first, because most
 * members read _row without checking for null. Setting Parent inserts the row into the resource's
 * database or deletes it, and the handler registered in the constructor writes initial value
 * changes back to the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public sealed class Isa5ResourceUserSystemVariable :
        AcfVariable, IIsa5ResourceUserSystemVariable, IIsa5Variable, IIsa5DatabaseWrapper
    {
        #region Data members

        private AcfElementStatus _status = AcfElementStatus.ReadAllowed | AcfElementStatus.Modifiable;
        private int _attributes = 32497;
        private ProjectStructure.Instance_of_user_defined_system_variablesRow _row;
        private IAcfValue _initialValue;
        private Isa5VariableProxy _proxy;

        #endregion

        #region Constructor

        public Isa5ResourceUserSystemVariable()
        {
            // The variable listens to its own PropertyChanged event so that changes reported for
            // the current initial value can be copied into the row.
            PropertyChanged += OnPropertyChanged;
        }

        #endregion

        #region Overriden public properties

        public override IAcfDataType DataType
        {
            get { return TargetVariable == null ? null : TargetVariable.DataType; }
            // ReSharper disable ValueParameterNotUsed
            set { }
            // ReSharper restore ValueParameterNotUsed
        }

        /// <summary>
        /// When the EditVariable feature is refused, the assignment is dropped without an
        /// exception.
        /// </summary>
        public override IAcfValue InitialValue
        {
            get { return GetInitialValue(); }
            set
            {
                if (!DemandFeature("SetInitialValue", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
                {
                    return;
                }

                SetInitialValue(value);
            }
        }

        /// <summary>
        /// Prefers the row's own InitValue text, typed with this variable's data type; when that
        /// column is null, it copies the text and type of the target variable's initial value. The
        /// result is cached in _initialValue, and a deleted row yields null without caching
        /// anything.
        /// </summary>
        private IAcfValue InitializeInitialValue()
        {
            if (_row.RowState == DataRowState.Deleted)
            {
                return null;
            }

            if (_row.IsInitValueNull())
            {
                _initialValue = new Isa5SimpleBodyValue(TargetVariable.InitialValue.ToString(), TargetVariable.InitialValue.DataType);
            }
            else
            {
                _initialValue = new Isa5SimpleBodyValue(_row.InitValue, DataType);
            }

            PostInitializeChild(_initialValue);

            return _initialValue;
        }

        private void SetInitialValue(IAcfValue value)
        {
            // An assignment whose text already equals the stored InitValue does nothing and raises
            // no events.
            if (!_row.IsInitValueNull() && value != null && _row.InitValue == value.ToString())
            {
                return;
            }

            List<IAcfValidationResult> validationResults = new List<IAcfValidationResult>();
            IAcfVerifiablePart part = value;
            if (part != null && part.Validator != null)
            {
                part.Validator.Validate(value, validationResults);
            }

            // The first failing validation result is thrown as an ArgumentException before any
            // notification, so the variable is left unchanged.
            foreach (IAcfValidationResult valueResult in validationResults.Where(valueResult => !valueResult.IsValid))
            {
                throw new ArgumentException(valueResult.Message, "value");
            }

            NotifyPropertyChanging("InitialValue");

            // A null or empty value means the target variable's default, so the instance falls
            // back to a copy of the target's initial value, or to null when there is no target.
            if (value == null || value.ToString() == string.Empty)
            {
                _initialValue = TargetVariable == null ?
                   null : new Isa5SimpleBodyValue(TargetVariable.InitialValue.ToString(), TargetVariable.InitialValue.DataType);
            }
            else
            {
                _initialValue = value;
            }

            PostInitializeChild(_initialValue);

            NotifyPropertyChanged("InitialValue");
        }

        private IAcfValue GetInitialValue()
        {
            return _initialValue ?? InitializeInitialValue();
        }

        /// <summary>
        /// Drops the cached initial value and stops listening to it, so the next read rebuilds it
        /// from the row.
        /// </summary>
        public void ResetInitialValue()
        {
            if (_initialValue != null)
            {
                UnsubscribeFromComponent(_initialValue);
            }

            _initialValue = null;
        }

        #endregion

        #region Overriden protected methods

        protected override void Dispose(bool disposing)
        {
            _row = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Null or empty arguments are replaced with an argument naming this element, so the
        /// feature check always knows which element is asking.
        /// </summary>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ?
                new AcfElementFeatureArg(this) : args);
        }

        #endregion

        protected override String GetNameCore()
        {
            if (TargetVariable == null)
            {
                return String.Empty;
            }

            return TargetVariable.Name;
        }

        /// <summary>
        /// The name always comes from the target variable, and renaming this instance has no
        /// effect.
        /// </summary>
        protected override void SetNameCore(String newName)
        {
        }

        protected override void SetCommentCore(string comment)
        {
            if (TargetVariable != null)
            {
                TargetVariable.Comment = comment;
            }
        }

        protected override string GetCommentCore()
        {
            if (TargetVariable == null)
            {
                return String.Empty;
            }

            return TargetVariable.Comment;
        }

        /// <summary>
        /// Attaching or detaching happens before the base call, so Parent still holds the old value
        /// during the check below; moving from a parent to no parent updates the deleted status.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                DetachFromResource();
            }
            else
            {
                AttachToResource((Isa5Resource) newParent);
            }

            if (Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// Modifiable mirrors the target's ReadOnly flag on each read: a read-only target clears it
        /// and a writable one sets it again. Parent deny accesses and the row state are then
        /// applied on top.
        /// </summary>
        protected override AcfElementStatus GetStatusCore()
        {
            if (TargetVariable != null)
            {
                if (TargetVariable.ReadOnly)
                {
                    _status &= ~AcfElementStatus.Modifiable;
                }
                else
                {
                    _status |= AcfElementStatus.Modifiable;
                }
            }

            Isa5Element.FollowParentDenyAccesses(this, ref _status);

            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        /// <summary>
        /// The row's resource reference is updated even for a row already in a table; only a
        /// Detached row is added to the resource's database.
        /// </summary>
        private void AttachToResource(Isa5Resource resource)
        {
            if (_row.RefResource != resource.GetRow().RefResource)
            {
                _row.RefResource = resource.GetRow().RefResource;
            }

            if (_row.RowState != DataRowState.Detached)
            {
                return;
            }

            ProjectStructure database = ((IIsa5DatabaseWrapper)resource).GetDatabase();
            database.Instance_of_user_defined_system_variables.AddInstance_of_user_defined_system_variablesRow(_row);
        }

        /// <summary>
        /// Deletes the row and then forgets it, so afterwards IsDeleted is true and TargetVariable
        /// is null.
        /// </summary>
        private void DetachFromResource()
        {
            _row.Delete();
            SetRow(null);
        }

        internal void SetRow(ProjectStructure.Instance_of_user_defined_system_variablesRow Row)
        {
            lock (SyncRoot)
            {
                _row = Row;
            }
        }

        internal ProjectStructure.Instance_of_user_defined_system_variablesRow GetRow()
        {
            return _row;
        }

        /// <summary>
        /// The proxy is created on first request and bound to this variable; SetProxy can replace
        /// it with another one.
        /// </summary>
        public Isa5VariableProxy GetProxy()
        {
            return _proxy ?? InitializeProxy();
        }

        public void SetProxy(Isa5VariableProxy proxy)
        {
            _proxy = proxy;
        }

        private Isa5VariableProxy InitializeProxy()
        {
            _proxy = new Isa5VariableProxy();
            _proxy.SetVariable(this);
            return _proxy;
        }

        protected override Boolean HasViewpointCore(Guid viewpoint)
        {
            return viewpoint == AcfViewpoint.DictionaryEditor || base.HasViewpointCore(viewpoint);
        }

        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        /// <summary>
        /// The database is the DataSet that owns the row's table, so this needs a row to be set.
        /// </summary>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        /// <summary>
        /// Returns null while the row is missing or deleted; otherwise finds the
        /// User_defined_system_variables row by the row's RefVariable and returns its wrapper.
        /// </summary>
        public IIsa5TargetUserSystemVariable TargetVariable
        {
            get
            {
                if (_row == null || _row.RowState == DataRowState.Deleted)
                {
                    return null;
                }

                ProjectStructure database = ((IIsa5DatabaseWrapper) this).GetDatabase();
                ProjectStructure.User_defined_system_variablesRow variablesRow = database.User_defined_system_variables.FindByRefVariable(_row.RefVariable);
                return variablesRow.GetWrapper();
            }
            // Only an Isa5TargetUserSystemVariable can be assigned, and its RefVariable is copied
            // into the row; null or any other type throws ArgumentException, except that a deleted
            // row ignores the assignment.
            set
            {
                if (_row.RowState == DataRowState.Deleted)
                {
                    return;
                }

                ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

                Isa5TargetUserSystemVariable variableWrapper = value as Isa5TargetUserSystemVariable;

                if (variableWrapper != null)
                {
                    _row.RefVariable = variableWrapper.GetRow().RefVariable;
                }
                else
                {
                    throw new ArgumentException("TargetVariable is not valid");
                }
            }
        }

        public IIsa5Resource Resource
        {
            get
            {
                return (IIsa5Resource) Parent;
            }
            set
            {
                Parent = value;
            }
        }


        protected override AcfVariableKind GetKindCore()
        {
            return AcfVariableKind.UserSystem;
        }

        protected override bool IsValidVariableKind(AcfVariableKind variableKind)
        {
            return true;
        }

        /// <summary>
        /// ReadWrite only when a target exists and is not read-only; with no target the variable is
        /// read-only.
        /// </summary>
        public override AcfReadWriteAccess AccessRights
        {
            get
            {
                if (TargetVariable != null && !TargetVariable.ReadOnly)
                {
                    return AcfReadWriteAccess.ReadWrite;
                }
                return AcfReadWriteAccess.Read;
            }
            // ReSharper disable ValueParameterNotUsed
            set { }
            // ReSharper restore ValueParameterNotUsed
        }

        public override AcfVariableModifier Modifier
        {
            get { return AcfVariableModifier.None; }
            // ReSharper disable ValueParameterNotUsed
            set { }
            // ReSharper restore ValueParameterNotUsed
        }

        public override IAcfCategory Category
        {
            get
            {
                return Isa5VariableCategories.UserSystemVariable;
            }
        }

        public string UserAddress
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public bool IsFor61499Binding
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A variable with no row counts as deleted, just like one whose row is marked Deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                if (_row == null)
                {
                    return true;
                }
                return _row.RowState == DataRowState.Deleted;
            }
        }

        [Browsable(false)]
        public IAcfValue RetainFlags
        {
            get
            {
                return null;
            }
            set
            {
                throw new InvalidOperationException("RetainFlags");
            }
        }

        public string Alias 
        {
            get { return String.Empty; }
            set { }
        }

        /// <summary>
        /// Goes from the row to its resource row's wrapper and asks that wrapper to build its
        /// variables collection.
        /// </summary>
        public IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            return GetRow().ResourcesRow.GetWrapper().InitializeVariablesIfNecessary();
        }

        #region event handling

        /// <summary>
        /// Events are ignored while the variable has no parent, and only those whose sender is the
        /// current initial value object are handled.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Parent == null)
            {
                return;
            }

            if (ReferenceEquals(sender, InitialValue))
            {
                OnInitialValuePropertyChanged(InitialValue, e);
            }
        }

        /// <summary>
        /// An empty value falls back to the target's default: if that is empty too, InitValue
        /// becomes null; otherwise the default text is stored in the row and also copied into the
        /// current value object. A non-empty value is stored as its text.
        /// </summary>
        private void OnInitialValuePropertyChanged(IAcfValue initialValue, PropertyChangedEventArgs e)
        {
            if (initialValue == null || initialValue.ToString() == string.Empty)
            {
                if (TargetVariable != null)
                {
                    if (TargetVariable.InitialValue.ToString() == string.Empty)
                    {
                        _row.InitValue = null;
                    }
                    else
                    {
                        _row.InitValue = TargetVariable.InitialValue.ToString();
                        (InitialValue as Isa5SimpleBodyValue).StringValue = _row.InitValue;
                    }
                }
                else
                {
                    _row.InitValue = null;
                }
            }
            else
            {
                _row.InitValue = initialValue.ToString();
            }
        }

        #endregion

        #region IAcfVariable Membres


        public int Attributes
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetAttributes();
                }
            }
            // ReSharper disable ValueParameterNotUsed
            set { }
            // ReSharper restore ValueParameterNotUsed
        }

        /// <summary>
        /// The stored attributes are checked again against the current Status on every read, and
        /// the checked result replaces the stored value.
        /// </summary>
        private int GetAttributes()
        {
            _attributes = Isa5AttributesUtility.ValidateAttributes(_attributes, Status);
            return _attributes;
        }

        #endregion
    }
}
