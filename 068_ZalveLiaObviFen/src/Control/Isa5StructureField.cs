using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Represents a structure field
	/// </summary>
	public class Isa5StructureField : AcfSymbolicElement, IIsa5StructureField, ICustomTypeDescriptor, IIsa5DatabaseWrapper
	{
		#region Constructors
		/// <summary>
		/// Creates a new instance of <see cref="Isa5StructureField"/> class
		/// </summary>
		public Isa5StructureField()
			: base(AcfControlFeatures.EditVariable)
		{
			_libraryReferentCompanion = new Isa5LibraryReferentCompanion(() => ((IIsa5DatabaseWrapper)this).GetDatabase(), GetRow);
		}
		#endregion

		#region private fields
		private ProjectStructure.FieldsRow _row;
		private IAcfDataType _dataType;
		private AcfElementStatus _status = Isa5Element.DefaultStatus;
		private readonly Isa5LibraryReferentCompanion _libraryReferentCompanion;

		private string _name = string.Empty;
		private static readonly Isa5StructureFieldValidator _validator = new Isa5StructureFieldValidator();
		#endregion

		#region other methods
		/// <summary>
		/// Sets the data row which represents this object
		/// </summary>
		/// <param name="row">Data row</param>
		internal void SetRow(ProjectStructure.FieldsRow row)
		{
			lock (SyncRoot)
			{
				_row = row;
			}
		}

		internal ProjectStructure.FieldsRow GetRow() { return _row; }

		protected virtual IAcfStringType CreateStringType(IAcfDataType equivalent)
		{
			var stringType = new Isa5StringType();
			stringType.SetInitialLength(StringSize);
			stringType.EquivalentStringType = equivalent;
			return stringType;
		}

		private void UpdateFromStringType(Isa5StringType stringType)
		{
			StringSize = stringType.Length;
		}

		/// <summary>
		/// Disposes the current instance
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_row = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Demands a feature.
		/// </summary>
		protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
		{
			// Supplies this element as the feature argument when the caller passes none.
			return Isa5Element.ProcessDemandFeature(featureId,
					AcfFeatureArgs.IsNullOrEmpty(args)?
							new AcfElementFeatureArg(this) :
							args);
		}

		#region GetElementStatus

		/// <summary>
		/// Gets the value of the Status property
		/// </summary>
		/// <returns>Maps a symbol's status</returns>
		protected override AcfElementStatus GetStatusCore()
		{
			// Parent access denials are applied first, then the row state, so a deleted row is
			// reflected in the returned status.
			Isa5Element.FollowParentDenyAccesses(this, ref _status);
			Isa5RowWrapper.UpdateStatus(GetRow(), ref _status);
			return _status;
		}

		#endregion GetElementStatus

		/// <summary>
		/// Creates the Validator part
		/// </summary>
		protected override IAcfValidator CreateValidatorCore()
		{
			return _validator;
		}

		/// <summary>
		/// Sets the parent of this object
		/// </summary>
		/// <param name="newParent">New parent</param>
		/// <remarks>
		/// This method is virtual and can be overriden by derived classes.
		/// Provides a way to clear cache when parent of objects is changed.
		/// <para>This method does not attempt to set the parent of the current instance.</para>
		/// <para>
		/// Overriding classes should call the base implementation at the end of the code (if base instance is not null):
		/// <code>
		/// protected override void SetParentCore(IAcfElement newParent)
		/// {
		///     /* do custom stuff here */
		///
		///     base.SetParentCore(newParent);
		/// }
		/// </code>
		/// </para>
		/// </remarks>
		protected override void SetParentCore(IAcfElement newParent)
		{
			// Setting the same parent again must not reattach the row or touch the status.
			if (ReferenceEquals(newParent, Parent))
				return;

			if (newParent == null)
			{
				// Only Isa5DefinitionType parents are supported; removing from any other parent
				// yields a null remover.
				var remover = GetOwnerRemovers(Parent);
				remover(Parent);
			}
			else
			{
				var setter = GetOwnerSetters(newParent);
				// Any parent other than a definition type is rejected before the base parent is
				// changed.
				if (setter == null)
					throw new ArgumentException("Invalid hierarchy", "newParent");
				setter(newParent);
			}
			// Parent still holds the old owner here, so this detects a detach and marks the status
			// as deleted.
			if (Parent != null && newParent == null)
				Isa5RowWrapper.UpdateDeletedStatus(ref _status);
			base.SetParentCore(newParent);
		}

		private Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
		{
			if (owner is Isa5DefinitionType)
				return element => AttachToDefinitionType((Isa5DefinitionType)element);
			return null;
		}

		private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
		{
			if (owner is Isa5DefinitionType)
				return element => DetachFromDefinitionType();
			return null;
		}

		private void AttachToDefinitionType(Isa5DefinitionType dataType)
		{
			var structures = ((IIsa5DatabaseWrapper)dataType).GetDatabase();
			var field = GetRow();
			// Points the row at the owning structure, then adds it to the table only if it is not
			// already there, so reattaching does not insert a duplicate row.
			if (field.IsRefDefTypeNull() || field.RefDefType != dataType.GetRow().RefDefType)
				field.RefDefType = dataType.GetRow().RefDefType;
			if (structures.Fields.Contains(field))
				return;
			structures.Fields.AddFieldsRow(field);
		}

		private void DetachFromDefinitionType()
		{
			// Deleting an already deleted row would throw, so the key is cleared and the row
			// deleted only once.
			if (_row.RowState != DataRowState.Deleted)
			{
				_row.SetRefDefTypeNull();
				_row.Delete();
			}
		}

		/// <summary>
		/// Gets the name of the object represented by this instance
		/// </summary>
		protected override string GetNameCore()
		{
			// The last name read from a live row is kept, so a deleted or detached field still
			// reports its former name.
			if (GetRow() == null)
				_name = string.Empty;
			else
				if (GetRow().RowState != DataRowState.Deleted && GetRow().RowState != DataRowState.Detached)
					_name = GetRow().IsNameNull() ? string.Empty : GetRow().Name;
			
			return _name;
		}

		/// <summary>
		/// Sets the name of the object represented by this instance
		/// </summary>
		protected override void SetNameCore(string newName)
		{
			_row.Name = newName;
			// The name attribute of the data row may have been modified if a variable
			// with the same name already exists (name is not unique)
			_name = _row.Name;
		}

		/// <summary>
		/// Returns an instance of the implementation of a viewpoint for this object
		/// </summary>
		/// <param name="viewpoint">Viewpoint we want</param>
		/// <returns>Instance of the viewpoint object or null if not supported</returns>
		protected override object GetViewpointCore(Guid viewpoint)
		{
			return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
		}

		/// <summary>
		/// Determines if this instance of <see cref="Isa5StructureField"/> provides a viewpoint
		/// </summary>
		/// <param name="viewpoint">Viewpoint identificator (among <see cref="IAcfViewpointFactory"/> constans)</param>
		/// <returns>true if the current instance provides the viewpoint, false otherwise</returns>
		protected override bool HasViewpointCore(Guid viewpoint)
		{
			return viewpoint == AcfViewpoint.DictionaryEditor ||
				base.HasViewpointCore(viewpoint);
		}
		#endregion other methods

		#region IIsa5StructureField Members
		/// <summary>
		/// Gets or sets the Library that the selected data type has been picked-up from.
		/// Always null; setting it has no effect.
		/// </summary>
		public IIsa5Library Library
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Gets the zero-based collection index of this field
		/// </summary>
		public int Index
		{
			get
			{
				IAcfFieldCollectionProvider parent = (IAcfFieldCollectionProvider)this.Parent;
				// Throws if the parent is not an IAcfFieldCollectionProvider, and is -1 when the
				// field is not in its parent's collection.
				return parent.Fields.IndexOf(this);
			}
		}

		/// <summary>
		/// Gets or sets the datatype associated with this variable
		/// </summary>
		public IAcfDataType DataType
		{
			get
			{
				lock (SyncRoot)
				{
					return _dataType ?? InitializeDataType();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					if (!DemandFeature("SetDataType", AcfControlFeatures.EditDataType, AcfFeatureArgs.Empty))
						return;
					SetDataType(value);
				}
			}
		}

		private IAcfDataType GetInitialDataType()
		{
			ProjectStructure projectStructure = _libraryReferentCompanion.GetEffectiveProjectStructure();
			if (projectStructure == null)
				return new Isa5UndefinedDataType();
			// The field row stores its type key in RefDefType1; RefDefType is the owning
			// structure's key, set when the field is attached.
			ProjectStructure.Definition_typeRow definitionTypeRow = projectStructure.Definition_type.FindByRefDefType(GetRow().RefDefType1);
			if (definitionTypeRow == null)
				return new Isa5UndefinedDataType();
			return definitionTypeRow.GetWrapper();
		}

		private IAcfDataType InitializeDataType()
		{
			_dataType = GetInitialDataType();
			// Enumerating DataTypes with Any() forces the provider to load its collection before
			// the type is handed out; the result is discarded.
			var dataTypeProvider= _dataType.FindSubpart<IAcfDataTypeCollectionProvider>();
			if (dataTypeProvider != null)
				dataTypeProvider.DataTypes.Any();
			// A string field gets its own Isa5StringType wrapper, sized from StringSize, so each
			// field can carry its own length over the shared string definition.
			if (_dataType.StandardDataType == AcfStandardDataType.String)
				InitializeStringType(_dataType);
			SubscribeToDataType();
			return _dataType;
		}

		private IAcfDataType InitializeStringType(IAcfDataType equivalent)
		{
			_dataType = CreateStringType(equivalent);
			this.PostInitializeChild(_dataType);
			return _dataType;
		}

		private void ResetDataType()
		{
			UnsubscribeFromDataTypeIfRequired();
			_dataType = null;
			_libraryReferentCompanion.ResetLibraryReference();
		}

		internal void SetDataTypeToInitialValue()
		{
			NotifyPropertyChanging("DataType");
			ResetDataType();
			InitializeDataType();
			NotifyPropertyChanged("DataType");
		}

		/// <summary>
		/// Determines the data type of the variable
		/// </summary>
		/// <param name="dataType">Data type</param>
		public void SetDataType(IAcfDataType dataType)
		{
			if (ReferenceEquals(dataType, _dataType))
				return;
			NotifyPropertyChanging("DataType");
			// Unsubscribes from the old type and clears the cache, so the next DataType read
			// rebuilds it from the row.
			ResetDataType();
			_libraryReferentCompanion.ResetLibraryReference();
			var stringWrapper = dataType as Isa5StringType;
			// A string wrapper is unwrapped to its equivalent definition type before validation,
			// since only Isa5DefinitionType rows can be referenced by the row.
			if (dataType is Isa5StringType)
			{
				StringSize = ((Isa5StringType)dataType).Length;
				dataType = ((Isa5StringType)dataType).EquivalentStringType;
			}
			if (!(dataType is Isa5DefinitionType))
				throw new ArgumentException("Specified data type is not valid");
			// Rejects a complex type that contains the parent structure as a descendant, which
			// would make the structure recursive.
			if (dataType.IsComplexType &&
				DataTypeUtils.HasDescendantOfType(dataType, Parent as IAcfDataType))
				throw new ArgumentException("Specified data type is not valid");
			Isa5DefinitionType definitionType = (Isa5DefinitionType)dataType;
			_row.RefDefType1 = definitionType.GetRow().RefDefType;
			_libraryReferentCompanion.SetLibraryReference(Isa5LibraryReference.FindElementAmongReferencedLibraries(this, dataType));
			// A string type keeps the length of a given string wrapper, otherwise it defaults to 80;
			// any other type clears it to 0.
			if (dataType.StandardDataType == AcfStandardDataType.String)
				StringSize = stringWrapper != null ? stringWrapper.Length : 80;
			else
				StringSize = 0;
			NotifyPropertyChanged("DataType");
		}

		/// <summary>
		/// Gets or sets the comment associated with this structure field
		/// </summary>
		protected override string GetCommentCore()
		{
			if (GetRow().IsSingleTextLineNull())
				return string.Empty;
			return GetRow().SingleTextLine;
		}

		/// <summary>
		/// Gets or sets the comment associated with this structure field
		/// </summary>
		/// <param name="comment">New comment.</param>
		protected override void SetCommentCore(string comment)
		{
			_row.SingleTextLine = comment;
		}

		/// <summary>
		/// Gets or sets the GUID for the symbol
		/// </summary>
		public Guid Guid
		{
			get { return _row.s_GUID; }
			set { _row.s_GUID = value; }
		}

		/// <summary>
		/// Gets or sets the order of a structure field within a structure type
		/// </summary>
		public int Order
		{
			get
			{
				lock (SyncRoot)
				{
					// A missing, deleted or unset order reads as 0 rather than throwing.
					return _row != null
						&& Status != AcfElementStatus.Deleted
						&& !_row.IsOrderNull()
							? _row.Order : 0;
				}
			}
			set
			{
				// The feature check runs outside the lock; a denied request returns silently,
				// while a missing or deleted row throws.
				if (!DemandFeature("SetAttributes", Isa5ControlFeatures.EditStructureFieldOrder, AcfFeatureArgs.Empty))
					return;
				lock (SyncRoot)
				{
					if (_row == null || Status == AcfElementStatus.Deleted)
						throw new InvalidOperationException(Globalization.Control.NoSymbolsRowOrDeleted);
					// Writing the same order raises no change notifications.
					if (!_row.IsOrderNull() && _row.Order == value)
						return;
					NotifyPropertyChanging("Order");
					_row.Order = value;
					NotifyPropertyChanged("Order");
				}
			}
		}
		#endregion IIsa5StructureField Members

		#region IIsa5DatabaseWrapper Members
		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			// Requires an attached row; after Dispose the row is null and this throws.
			return (ProjectStructure)_row.Table.DataSet;
		}
		#endregion IIsa5DatabaseWrapper Members

		/// <summary>
		/// Gets or sets the string size of the Field
		/// </summary>
		public int StringSize
		{
			get
			{
				if (_row.IsStringSizeNull())
					return 0;
				return _row.StringSize;
			}
			set
			{
				// When the feature is denied the setter silently does nothing; no exception is
				// raised.
				if (!DemandFeature("SetStringSize", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
					return;
				_row.StringSize = value;
				var stringType = _dataType as IAcfStringType;
				// Only pushes a nonzero length that differs, so setting 0 for non-string types
				// leaves an existing string wrapper untouched and the wrapper's own change
				// notification does not loop back endlessly.
				if (stringType != null && stringType.Length != value && value != 0)
					stringType.Length = value;
			}
		}

		private void SubscribeToDataType()
		{
			_dataType.PropertyChanged += OnPropertyChanged;
		}

		private void UnsubscribeFromDataTypeIfRequired()
		{
			if (_dataType == null)
				return;
			_dataType.PropertyChanged -= OnPropertyChanged;
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (sender is Isa5StringType)
				OnStringTypePropertyChanged((Isa5StringType)sender, e);
		}

		private void OnStringTypePropertyChanged(Isa5StringType stringType, PropertyChangedEventArgs e)
		{
			// Ignores notifications from a string type that is no longer the current data type,
			// for example one replaced before its handler was removed.
			if (DataType != stringType)
				return;
			UpdateFromStringType(stringType);
		}

		/// <summary>
		/// Receipts and manages notifications originated by the object monitored
		/// </summary>
		/// <param name="propertyName">The name of the property changed in the monitored object</param>
		public void OnStructureTypePropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case "ElementDataType":
					NotifyPropertyChanged("DataType");
					break;
				case "Comment":
					NotifyPropertyChanged("Comment");
					break;
			}
		}

		#region ICustomTypeDescriptor Members

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return null;
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return GetType().Name;
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return FullName;
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return null;
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return null;
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return null;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return null;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return null;
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.
			GetProperties(Attribute[] attributes)
		{
			var properties = new System.Collections.Generic.List<PropertyDescriptor>();
			var descriptors = TypeDescriptor.GetProperties(GetType());
			foreach (var descriptor in descriptors)
			{
				var propertyDescriptor = descriptor as PropertyDescriptor;
				// Every descriptor from TypeDescriptor is expected to be a PropertyDescriptor;
				// each is wrapped in a proxy bound to this field.
				if (propertyDescriptor == null)
					throw new InvalidCastException();
				properties.Add((PropertyDescriptor)
					new PropertyDescriptorFieldProxy(this, propertyDescriptor, propertyDescriptor.Name));
			}
			return new PropertyDescriptorCollection(properties.ToArray());
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion ICustomTypeDescriptor Members

		/// <summary>
		/// Gets or sets the Attributes property of this structure field
		/// </summary>
		public int Attributes 
		{
			get
			{
				lock (SyncRoot)
				{
					return GetAttributes();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetAttributes(value);
				}

				// Raised after the lock is released and even when the write was skipped for a
				// deleted row or denied feature.
				NotifyPropertiesChanged();
			}
		}

		private int GetAttributes()
		{
			if (_row == null || _row.RowState == DataRowState.Deleted)
				return 0;
			if (_row.IsAttributesNull())
				return 0;
			return _row.Attributes;
		}

		private void SetAttributes(int attributes)
		{
			// Writes to a missing or deleted row are dropped without error, matching GetAttributes
			// returning 0 there.
			if (_row == null || _row.RowState == DataRowState.Deleted)
				return;
			if (!DemandFeature("SetAttributes", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
				return;

			_row.Attributes = attributes;
		}
	}
}
