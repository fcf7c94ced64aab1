/*
 * Wraps one IAcfVariable for the dictionary editor view, exposing its kind, data type, array
 * dimension, string size, access right and alias validation as bindable properties. The
 * constructor subscribes to the variable, to the parent's PouInfo and to the global feature
 * matrix, so Dispose must be called to detach those handlers. Changes on the variable arrive in
 * OnVariable_PropertyChanged, which notifies dependent properties and clears the lazily built
 * VariableInstance so the next read rebuilds it. The data type properties all rely on DataTypes,
 * which rebuilds the candidate type list on every read. VariableAccess pairs display text with an
 * access right for the access choice list.
 */
namespace ZalveLia.Workbench.Controls.Parameters
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Aam.Util;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Workbench.Controls.Monitoring;
    using ZalveLia.Workbench.PluginUtilities;
    using ZalveLia.Workbench.Wpf;
    using Microsoft.VisualStudio.Shell;
    using Globalization = ZalveLia.Workbench.Globalization;

    [DebuggerDisplay("{Variable.Name}")]
    public sealed class WbPouVariableInfo : ObservableObject, IDisposable
    {
        private readonly IAcfVariable _variable;
        private readonly WbPouVariableCollectionInfo _parent;
        private bool _isLeftBrace;
        private bool _isNotLeftBrace;
        private bool _isRightBrace;
        private bool _isNotRightBrace;
        private bool _isSelected;
        private VariableInstance _instance;
        private bool _isEvent;

        /// <summary>
        /// The dictionary editor viewpoint of the variable; the Dimension property and the
        /// editability checks of Name and InitialValue are read from it.
        /// </summary>
        private readonly object _viewpoint;
        /// <summary>
        /// Set only when the viewpoint has a public writable string property named Dimension; while
        /// null, Dimension is computed from the array type and its setter throws.
        /// </summary>
        private readonly PropertyInfo _dimensionProperty;

        /// <summary>
        /// Read by the field initializer below when each instance is constructed, so changing it
        /// affects only instances created afterwards.
        /// </summary>
        public static bool DefaultIsExpanded = false;
        private bool _isExpanded = DefaultIsExpanded;

        /// <summary>
        /// An empty string means the alias is valid; IsAliasInvalid is derived from it.
        /// </summary>
        private string _aliasValidationResult = string.Empty;

        public WbPouVariableInfo(WbPouVariableCollectionInfo parent, IAcfVariable variable)
        {
            // The viewpoint must be fetched before the reflection lookup below, which inspects its
            // runtime type.
            _parent = parent;
            _variable = variable;
            _viewpoint = _variable.GetViewpoint(AcfViewpoint.DictionaryEditor);

            Type type = _viewpoint.GetType();
            PropertyInfo dimensionProperty = type.GetProperty("Dimension");
            if (null != dimensionProperty && dimensionProperty.PropertyType == typeof(string) && null != dimensionProperty.GetSetMethod())
            {
                _dimensionProperty = dimensionProperty;
            }

            // Sets the brace flags before any handler is attached, so the initial values come from
            // the variable's current kind.
            UpdateKind();

            // These subscriptions keep this object referenced by the variable and by PouInfo until
            // Dispose removes them.
            Variable.PropertyChanged += OnVariable_PropertyChanged;
            _parent.PouInfo.PropertyChanged += PouInfo_PropertyChanged;

            if (variable is IAcfAlias)
            {
                // Only aliases are validated; for other variables _aliasValidationResult stays
                // empty.
                ValidateAlias();
            }

            RegisterFeaturePermissionAccessChanged();
        }

        /// <summary>
        /// Maps the variable kind to the brace flags: InOut and External get both braces,
        /// EventOutput only the right one, EventInput only the left one, every other kind none.
        /// Only the two event kinds touch IsEvent.
        /// </summary>
        private void UpdateKind()
        {
            switch (_variable.Kind)
            {
                case AcfVariableKind.InOut:
                    IsLeftBrace = true;
                    IsRightBrace = true;
                    break;

                case AcfVariableKind.External:
                    IsLeftBrace = true;
                    IsRightBrace = true;
                    break;

                case AcfVariableKind.EventOutput:
                    IsLeftBrace = false;
                    IsRightBrace = true;
                    IsEvent = true;
                    break;

                case AcfVariableKind.EventInput:
                    IsLeftBrace = true;
                    IsRightBrace = false;
                    IsEvent = true;
                    break;

                default:
                    IsLeftBrace = false;
                    IsRightBrace = false;
                    break;
            }

            // The negated flags are derived last, so once this method returns they always mirror
            // IsLeftBrace and IsRightBrace.
            IsNotLeftBrace = !IsLeftBrace;
            IsNotRightBrace = !IsRightBrace;
        }

        public VariableInstance Instance
        {
            get
            {
                // Built lazily on first read; the editable state is applied right after creation,
                // and the root value is expanded.
                if (null == _instance)
                {
                    _instance = new VariableInstance(Variable);
                    RefreshVariableInstanceEditableState();

                    _instance.Value.IsExpanded = true;
                }

                return _instance;
            }

            // The assigned value is ignored: any assignment clears the cache so the next read
            // builds a fresh VariableInstance for the changed type.
            private set
            {
                _instance = null;
                NotifyPropertyChanged(() => Instance);
            }
        }

        public bool IsOnlineChangeModificationsAllowed
        {
            get
            {
                // Read from the global feature matrix on every access;
                // OnFeaturePermissionAccessChanged raises its change notification.
                return AcfFeatureMatrixUtility.CanModifyRestrictedElementsInOnlineChange;
            }
        }


        public WbPouVariableCollectionInfo Parent
        {
            get { return _parent; }
        }

        public void Dispose()
        {
            // Clears the cached instance and detaches the three handlers attached in the
            // constructor.
            _instance = null;
            Variable.PropertyChanged -= OnVariable_PropertyChanged;
            _parent.PouInfo.PropertyChanged -= PouInfo_PropertyChanged;

            UnRegisterFeaturePermissionAccessChanged();
        }

        private void OnVariable_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Order changes need no update here.
            if ("Order" == e.PropertyName)
            {
                return;
            }

            if ("Kind" == e.PropertyName)
            {
                // A kind change is handed to the parent collection first, then the brace flags are
                // recomputed for the new kind.
                _parent.AddVariable(Variable);
                UpdateKind();
                return;
            }

            // Field or dimension changes alter the type shown, so the type properties are
            // re-announced and the instance is dropped to be rebuilt.
            if ("Fields" == e.PropertyName || "DimensionCRC" == e.PropertyName)
            {
                NotifyPropertyChanged(() => DataType);
                NotifyPropertyChanged(() => DataTypeDisplayName);
                NotifyPropertyChanged(() => Dimension);
                Instance = null;
                return;
            }
            // Same as above, plus IsString, since only a change of the data type itself can turn
            // the variable into or out of a string.
            if ("DataType" == e.PropertyName)
            {
                NotifyPropertyChanged(() => DataType);
                NotifyPropertyChanged(() => DataTypeDisplayName);
                NotifyPropertyChanged(() => Dimension);
                NotifyPropertyChanged(() => IsString);
                Instance = null;
                return;
            }

            if ("Alias" == e.PropertyName)
            {
                ValidateAlias();
                NotifyPropertyChanged(() => IsAliasInvalid);
                // Raising Variable on PouInfo reaches PouInfo_PropertyChanged of each item
                // subscribed to that PouInfo, this one included, so their alias checks run again.
                _parent.PouInfo.NotifyPropertyChanged("Variable");
                return;
            }

            if ("InitialValue" == e.PropertyName)
            {
                // Reading Instance here creates it if it does not exist yet.
                foreach (ValueBase child in Instance.Children)
                {
                    NotifyInitialValueChanged(child);
                }
            }
        }

        /// <summary>
        /// Walks the value tree depth first: SimpleValue leaves get notifications for their initial
        /// value text and data type name, any other value only forwards to its children.
        /// </summary>
        private void NotifyInitialValueChanged(ValueBase child)
        {
            SimpleValue simpleValue = child as SimpleValue;
            if (null != simpleValue)
            {
                simpleValue.NotifyPropertyChanged(ObservablePartLinq.GetPropertyName<SimpleValue, string>(simpleValue, s => s.TextInitialValue));
                simpleValue.NotifyPropertyChanged(ObservablePartLinq.GetPropertyName<SimpleValue, string>(simpleValue, s => s.VariableDataTypeName));
            }
            else
            {
                foreach (ValueBase childChild in child.Children)
                {
                    NotifyInitialValueChanged(childChild);
                }
            }
        }

        /// <summary>
        /// Runs only for an alias that has a Parent; without one the previous result is kept. The
        /// result is reset, then the last validation result tagged Alias wins, so results with
        /// messages A and then B leave B.
        /// </summary>
        private void ValidateAlias()
        {
            var alias = Variable as IAcfAlias;
            if (null != alias)
            {
                if (null != alias.Parent)
                {
                    _aliasValidationResult = string.Empty;
                    var results = alias.Validator.Validate(alias, alias.Parent);
                    foreach (var result in results)
                    {
                        if (result.Tag.Equals("Alias"))
                        {
                            _aliasValidationResult = result.Message;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to Variable, raised when any alias under the same PouInfo changes, and to
        /// IsEditable, which decides whether the instance may be edited.
        /// </summary>
        private void PouInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("Variable" == e.PropertyName)
            {
                ValidateAlias();
                NotifyPropertyChanged(() => IsAliasInvalid);
            }

            if(e.PropertyName == ObservablePartLinq.GetPropertyName<WbPouInfo, bool>(Parent.PouInfo, p => p.IsEditable))
            {
                RefreshVariableInstanceEditableState();
            }
        }

        public IAcfVariable Variable
        {
            get { return _variable; }
        }

        public bool VariableCommentExists
        {
            get { return !string.IsNullOrEmpty(_variable.Comment); }
        }

        public object Viewpoint
        {
            get { return _viewpoint; }
        }

        /// <summary>
        /// False when the variable's type is itself one of the offered DataTypes; otherwise true
        /// only for an array type with at least one dimension. Each call rebuilds DataTypes.
        /// </summary>
        public bool HasDimension
        {
            get
            {
                IAcfDataType dataType = Variable.DataType;
                IAcfDataType[] dataTypes = DataTypes.ToArray();
                if (dataTypes.Contains(dataType))
                {
                    return false;
                }

                IAcfArrayType arrayType = dataType as IAcfArrayType;
                if (null != arrayType)
                {
                    return arrayType.ArrayDimensions.Any();
                }

                return false;
            }
        }

        public string Dimension
        {
            get
            {
                // The viewpoint's own Dimension text takes precedence over the computed one.
                if (_dimensionProperty != null)
                {
                    return (string)_dimensionProperty.GetValue(_viewpoint, null);
                }

                IAcfDataType dataType = Variable.DataType;
                IAcfDataType[] dataTypes = DataTypes.ToArray();
                if (dataTypes.Contains(dataType))
                {
                    return string.Empty;
                }

                IAcfArrayType arrayType = dataType as IAcfArrayType;
                if (arrayType == null)
                {
                    return string.Empty;
                }

                // Builds the bounds list from the array dimensions, so dimensions 0..9 and 1..3
                // give "[0..9,1..3]"; an array with no dimensions gives an empty string.
                string dimension = string.Empty;
                foreach (IAcfArrayDimension dimensionPart in arrayType.ArrayDimensions)
                {
                    if (dimension.Length == 0)
                    {
                        dimension += "[";
                    }
                    else
                    {
                        dimension += ",";
                    }

                    dimension += string.Format("{0}..{1}", dimensionPart.Lower, dimensionPart.Upper);
                }

                if (dimension.Length != 0)
                {
                    dimension += "]";
                }

                return dimension;
            }

            set
            {
                // Writing is possible only through the viewpoint property; without it the
                // dimension cannot be set here.
                if (null != _dimensionProperty)
                {
                    _dimensionProperty.SetValue(_viewpoint, value, null);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public bool IsEvent
        {
            get { return _isEvent; }
            set
            {
                if (_isEvent != value)
                {
                    _isEvent = value;
                    NotifyPropertyChanged(() => IsEvent);
                }
            }
        }

        public bool IsLeftBrace
        {
            get { return _isLeftBrace; }
            set
            {
                if (_isLeftBrace != value)
                {
                    _isLeftBrace = value;
                    NotifyPropertyChanged(() => IsLeftBrace);
                }
            }
        }

        public bool IsNotLeftBrace
        {
            get { return _isNotLeftBrace; }
            set
            {
                if (_isNotLeftBrace != value)
                {
                    _isNotLeftBrace = value;
                    NotifyPropertyChanged(() => IsNotLeftBrace);
                }
            }
        }

        public bool IsRightBrace
        {
            get { return _isRightBrace; }
            set
            {
                if (_isRightBrace != value)
                {
                    _isRightBrace = value;
                    NotifyPropertyChanged(() => IsRightBrace);
                }
            }
        }

        public bool IsNotRightBrace
        {
            get { return _isNotRightBrace; }
            set
            {
                if (_isNotRightBrace != value)
                {
                    _isNotRightBrace = value;
                    NotifyPropertyChanged(() => IsNotRightBrace);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyPropertyChanged(() => IsSelected);
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    NotifyPropertyChanged(() => IsExpanded);
                }
            }
        }

        public bool IsAlias
        {
            get { return Variable is IAcfAlias; }
        }

        public bool IsAliasInvalid
        {
            get { return !string.IsNullOrEmpty(_aliasValidationResult); }
        }

        public string AliasValidationResult
        {
            get { return _aliasValidationResult; }
        }


        /// <summary>
        /// Collects all data types from a symbolic element table created for the variable on each
        /// read, skipping the variable's own parent type. The HashSet drops duplicates, the
        /// polymorphic type is added when needed, and the result is sorted by Name.
        /// </summary>
        public IEnumerable<IAcfDataType> DataTypes
        {
            get
            {
                var list = new HashSet<IAcfDataType>();

                IAcfSymbolicElementTable table = Variable.CreateSymbolicElementTable();
                foreach (IAcfDataType dataType in table.FindAll<IAcfDataType>(null))
                {
                    if (ReferenceEquals(dataType, Variable.Parent))
                    {
                        continue;
                    }

                    list.Add(dataType);
                }

                AddAnyDataTypeIfNeeded(list);

                return list.OrderBy(d => d.Name);
            }
        }

        /// <summary>
        /// Makes a polymorphic type selectable even if the table does not contain it; for an array
        /// with dimensions its element type is added instead.
        /// </summary>
        private void AddAnyDataTypeIfNeeded(HashSet<IAcfDataType> list)
        {
            if (Variable != null && Variable.DataType != null)
            {
                IAcfDataType dataType = Variable.DataType;
                if (DataTypeUtils.IsDataTypePolymorphic(dataType))
                {
                    IAcfArrayType arrayType = dataType as IAcfArrayType;
                    if (arrayType != null && arrayType.ArrayDimensions.Any())
                    {
                        dataType = arrayType.ElementDataType;
                    }

                    if (!list.Contains(dataType))
                    {
                        list.Add(dataType);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the variable's type when it is one of the offered types; otherwise an array with
        /// dimensions yields its element type, so an array of INT not in the list gives INT, and
        /// any other type is returned as is.
        /// </summary>
        private IAcfDataType DataTypeCore
        {
            get
            {
                IAcfDataType dataType = Variable.DataType;
                IAcfDataType[] dataTypes = DataTypes.ToArray();
                if (dataTypes.Contains(dataType))
                {
                    return dataType;
                }

                IAcfArrayType arrayType = dataType as IAcfArrayType;
                if (null != arrayType && arrayType.ArrayDimensions.Any())
                {
                    dataType = arrayType.ElementDataType;
                }
                return dataType;
            }
        }

        /// <summary>
        /// Polymorphic types get the name from DataTypeUtils.GetPolymorphicName; all others use
        /// their plain Name.
        /// </summary>
        public string DataTypeDisplayName
        {
            get
            {
                IAcfDataType dataType = DataType;
                if (DataTypeUtils.IsDataTypePolymorphic(dataType))
                {
                    return DataTypeUtils.GetPolymorphicName(dataType, false);
                }
                else
                {
                    return dataType.Name;
                }
            }
        }

        public IAcfDataType DataType
        {
            get
            {
                // Swaps in the instance from DataTypes with the same Name, so a selection list
                // finds this value among its own items; falls back to DataTypeCore when no name
                // matches.
                IAcfDataType dataType = DataTypeCore;
                IAcfDataType dataTypeInTable = DataTypes.FirstOrDefault(d => d.Name == dataType.Name);
                if (null != dataTypeInTable)
                {
                    return dataTypeInTable;
                }

                return dataType;
            }

            set
            {
                // Compares against the variable's raw type, which for an array is the array type
                // and not its element type.
                if (Variable.DataType == value)
                {
                    return;
                }

                if (null == value)
                {
                    throw new ArgumentException();
                }

                try
                {
                    // For arrays only the element type is replaced, keeping the existing
                    // dimensions.
                    if (HasDimension)
                    {
                        ((IAcfArrayType)Variable.DataType).ElementDataType = value;
                    }
                    else
                    {
                        Variable.DataType = value;
                    }

                    // The variable takes over the new type's initial value, cloned when the value
                    // supports ICloneable so the variable holds its own copy.
                    IAcfInitializedData initializedData = Variable.DataType;
                    if (null != initializedData)
                    {
                        ICloneable cloneable = initializedData.InitialValue as ICloneable;
                        ((IAcfInitializedData)Variable).InitialValue = null != cloneable ? cloneable.Clone() as IAcfValue : initializedData.InitialValue;
                    }

                    // These notifications are skipped when one of the caught exceptions interrupts
                    // the change.
                    NotifyPropertyChanged(() => DataType);
                    NotifyPropertyChanged(() => DataTypeDisplayName);
                    NotifyPropertyChanged(() => IsString);
                    if (IsString)
                    {
                        NotifyPropertyChanged(() => StringSize);
                    }
                }
                catch (AcfOperationCanceledByUserException ex)
                {
                    IAcfUIShell uiShell = Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
                    if (null != uiShell)
                    {
                        uiShell.ReportError(GetType().Assembly.FullName, ex, GetType(), string.Empty);
                    }
                }
                catch (AcfElementAccessDeniedException ex)
                {
                    IAcfUIShell uiShell = Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
                    if (null != uiShell)
                    {
                        uiShell.ReportError(GetType().Assembly.FullName, ex, GetType(), string.Empty);
                    }
                }
            }
        }

        public bool IsString
        {
            // Uses DataTypeCore, so an array of strings counts as a string as well.
            get { return AcfStandardDataType.String == DataTypeCore.StandardDataType; }
        }

        public string StringSize
        {
            get
            {
                // Empty for any type that is not a string type.
                IAcfStringType stringType = DataTypeCore as IAcfStringType;
                if (null == stringType)
                {
                    return string.Empty;
                }

                return stringType.Length.ToString();
            }

            set
            {
                // Null or empty input is ignored and leaves the length unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                IAcfStringType stringType = DataTypeCore as IAcfStringType;
                if (null == stringType)
                {
                    string message = string.Format(Globalization.ResParameters.ERROR_MESSAGE_UnsupportedFieldTypeAssignation, DataTypeCore.Name);
                    throw new ArgumentException(message);
                }

                // int.Parse throws on text that is not an integer or does not fit in an int; an
                // unchanged length raises no notification.
                int size = int.Parse(value);
                if (size == stringType.Length)
                {
                    return;
                }

                stringType.Length = size;
                NotifyPropertyChanged(() => StringSize);
            }
        }

        /// <summary>
        /// Static, so all instances share the same three choices: Read, ReadWrite and Write.
        /// </summary>
        private static readonly ObservableCollection<VariableAccess> _variableAccesses = new ObservableCollection<VariableAccess>
        {
            new VariableAccess(Globalization.Common.AttributeRead, AcfReadWriteAccess.Read),
            new VariableAccess(Globalization.Common.AttributeReadWrite, AcfReadWriteAccess.ReadWrite),
            new VariableAccess(Globalization.Common.AttributeWrite, AcfReadWriteAccess.Write)
        };

        public ObservableCollection<VariableAccess> VariableAccesses
        {
            get { return _variableAccesses; }
        }

        public VariableAccess VariableAccessRight
        {
            // Without a variable Read is shown; First throws if AccessRights holds a value not
            // among the three entries.
            get
            {
                var tempAttribute = _variable != null ? _variable.AccessRights : AcfReadWriteAccess.Read;
                return VariableAccesses.First(va => va.AccessRight == tempAttribute);
            }

            set
            {
                if (null != _variable)
                {
                    _variable.AccessRights = value.AccessRight;
                }
            }
        }

        /// <summary>
        /// The handler is attached only if the global feature matrix exists when this runs; any
        /// exception during subscription is swallowed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RegisterFeaturePermissionAccessChanged()
        {
            try
            {
                if (null != AcfFeatureMatrixUtility.GlobalFeatureMatrix)
                {
                    AcfFeatureMatrixUtility.GlobalFeatureMatrix.FeaturePermissionAccessChanged += OnFeaturePermissionAccessChanged;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Mirrors the registration; any exception is swallowed so Dispose does not fail here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UnRegisterFeaturePermissionAccessChanged()
        {
            try
            {
                if (null != AcfFeatureMatrixUtility.GlobalFeatureMatrix)
                {
                    AcfFeatureMatrixUtility.GlobalFeatureMatrix.FeaturePermissionAccessChanged -= OnFeaturePermissionAccessChanged;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Only the online-change edit restriction feature triggers a refresh of the editable state
        /// and of IsOnlineChangeModificationsAllowed; exceptions are swallowed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnFeaturePermissionAccessChanged(object sender, FeaturePermissionAccessEventArgs featurePermissionAccessEventArgs)
        {
            try
            {
                if (featurePermissionAccessEventArgs.FeatureId.Equals(AcfFeatureMatrixUtility.FeatureOnlineChangeEditRestricted))
                {
                    RefreshVariableInstanceEditableState();
                    NotifyPropertyChanged(() => IsOnlineChangeModificationsAllowed);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Editable unless Validation reports the viewpoint's Name property as read-only.
        /// </summary>
        private bool IsNameEditable
        {
            get { return !Validation.IsCamPropertyReadOnly(_viewpoint, "Name"); }
        }

        /// <summary>
        /// Editable unless Validation reports the viewpoint's InitialValue property as read-only.
        /// </summary>
        private bool IsInitialValueEditable
        {
            get { return !Validation.IsCamPropertyReadOnly(_viewpoint, "InitialValue"); }
        }
        
        /// <summary>
        /// Does nothing until Instance has been built. The instance is editable only when PouInfo
        /// is editable and the status has the UserAccessible bit; name and initial value
        /// additionally need their viewpoint property writable. For example, an editable PouInfo,
        /// an accessible status and a read-only Name give IsEditable true and IsNameEditable false.
        /// </summary>
        private void RefreshVariableInstanceEditableState()
        {
            if (null != _instance)
            {
                _instance.IsEditable = Parent.PouInfo.IsEditable && (Variable.Status & AcfElementStatus.UserAccessible) == AcfElementStatus.UserAccessible;
                _instance.IsNameEditable = _instance.IsEditable && IsNameEditable;
                _instance.IsInitialValueEditable = _instance.IsEditable && IsInitialValueEditable;
            }
        }
    }


    /// <summary>
    /// Pairs the display text with its AcfReadWriteAccess value; VariableAccessRight picks the
    /// shared entry whose AccessRight matches the variable.
    /// </summary>
    public class VariableAccess
    {
        public string Text { get; set; }

        public AcfReadWriteAccess AccessRight { get; set; }

        public VariableAccess(string text, AcfReadWriteAccess access)
        {
            Text = text;
            AccessRight = access;
        }
    }
}
