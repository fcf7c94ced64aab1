using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control {
	#region class Isa5ArrayField
	/// <summary>
	/// Represents an Array field.
	/// </summary>
	/// <seealso cref="ZalveLia.ObviFen.Control.IIsa5ArrayField" />
	public sealed class Isa5ArrayField : AcfSymbolicElement, IIsa5ArrayField, ICustomTypeDescriptor {
		private string name;
		private IIsa5ArrayType _dataType;
		/// <summary>
		/// Null means the index is not known yet; the Index property works it out lazily and caches
		/// it.
		/// </summary>
		private int? _index;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5ArrayField">Isa5ArrayField</see> class.
		/// </summary>
		/// <param name="dataType">The data type.</param>
		public Isa5ArrayField(IIsa5ArrayType dataType)
			: this(dataType, null) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5ArrayField">Isa5ArrayField</see> class.
		/// </summary>
		/// <param name="dataType">The data type.
		/// </param>
		/// <param name="index">The index.
		/// </param>
		public Isa5ArrayField(IIsa5ArrayType dataType, int? index) {
			_dataType = dataType;
			_index = index;
		}

		/// <summary>
		/// Notifies to 'this' class about a property changing in array's data type.
		/// </summary>
		/// <param name="propertyName">The property name that was changed.
		/// </param>
		public void OnArrayTypePropertyChanged(string propertyName) {
			// Only element type and comment changes on the array type are forwarded. DataType and
			// Comment here are derived from the array type, so listeners must hear of those
			// changes. Other properties are ignored.
			switch (propertyName) {
				case "ElementDataType":
					NotifyPropertyChanged("DataType");
					break;
				case "Comment":
					NotifyPropertyChanged("Comment");
					break;
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources by calling the <see cref="M:ZalveLia.ObviFen.Control.Isa5StructureField.Dispose(System.Boolean)" /> method declared in the <see cref="T:ZalveLia.ObviFen.ComponentModel.Isa5Component" /> class.
		/// </summary>
		/// <param name="disposing"><see langword="true" /> to release both unmanaged and managed resources; <see langword="false" /> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Clearing the array type makes DataType return null and makes GetNameCore return
				// "[]" afterwards.
				_dataType = null;
				this.SetParentCore(null);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns the name.
		/// </summary>
		/// <returns>The name for this array field.
		/// </returns>
		protected override string GetNameCore() {
			// Turns the flat row-major index into one subscript per dimension, offset by each
			// lower bound. Example: dimensions [1..2, 0..3] with total size 8 give a stride of 4
			// for the first dimension and 1 for the second. Index 6 gives 6/4=1 → 2, then 6%4=2 →
			// 2, so the name is "[2,2]".
			long acfArrayDimensionPartialIndex, acfArrayDimensionSize, index = this.Index;
			string arrayName = string.Empty;

			if (_dataType != null) {
				foreach (IAcfArrayDimension arrayDimension in _dataType.ArrayDimensions) {
					// A dimension whose upper bound is below its lower bound is skipped entirely,
					// so it adds no subscript to the name.
					if (arrayDimension.Upper >= arrayDimension.Lower) {
						// The checked arithmetic throws OverflowException instead of wrapping when
						// the bounds span more than a long can hold.
						acfArrayDimensionSize = checked(arrayDimension.Upper - arrayDimension.Lower + 1);
						// This divisor assumes GetDimensionTotalSize returns the product of this
						// dimension and all later ones. A zero result would throw
						// DivideByZeroException on the next line.
						acfArrayDimensionPartialIndex = _dataType.GetDimensionTotalSize(arrayDimension) / acfArrayDimensionSize;
						long dimensionValue = index / acfArrayDimensionPartialIndex;

						if (arrayName.Length != 0) {
							arrayName += ',';
						}

						arrayName += checked(dimensionValue + arrayDimension.Lower).ToString();

						// What remains after this dimension is carried into the next,
						// smaller-stride dimension.
						index %= acfArrayDimensionPartialIndex;
					}
				}
			}

			// The name is always bracketed; it is "[]" when there is no array type or no usable
			// dimension.
			return string.Format("[{0}]", arrayName);
		}

		/// <summary>
		/// Returns the viewpoint from a specified viewpoint type.
		/// </summary>
		/// <param name="viewpoint">The type of the desired viewpoint.
		/// </param>
		/// <returns>The viewpoint with the specified type; <b>null</b>, otherwise.
		/// </returns>
		protected override object GetViewpointCore(Guid viewpoint) {
			return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
		}

		/// <summary>
		/// Determines whether a viewpoint is provided or not.
		/// </summary>
		/// <param name="viewpoint">The viewpoint type.
		/// </param>
		/// <returns><see langword="true" /> if the viewpoint is provided; otherwise, <see langword="false" />.
		/// </returns>
		protected override bool HasViewpointCore(Guid viewpoint) {
			// This element always reports the dictionary editor viewpoint; other viewpoints are
			// left to the base class.
			return (viewpoint == AcfViewpoint.DictionaryEditor || base.HasViewpointCore(viewpoint));
		}

		/// <summary>
		/// Specifies the index of this array field within its parent field collection.
		/// </summary>
		/// <value>The index.
		/// </value>
		public int Index {
			get {
				// Reading Index for the first time without an explicit index requires an ancestor
				// IAcfFieldCollectionProvider. First() throws if there is none. The position is
				// then cached, so later reordering does not update it.
				return _index ?? InitializeIndex();
			}
		}

		private int InitializeIndex() {
			IAcfFieldCollectionProvider aggregatorStructureType = this.GetThreadElements<IAcfFieldCollectionProvider>().First();
			// IndexOf returns -1 when this field is not in the provider's Fields, and that -1 is
			// cached.
			_index = aggregatorStructureType.Fields.IndexOf(this);

			return _index.Value;
		}
		#region IIsa5ArrayField Members
		/// <summary>
		/// Gets or sets the data type.
		/// </summary>
		/// <value>The data type.
		/// </value>
		/// <exception cref="InvalidOperationException">Thrown when the set operation is not allowed on property.
		/// </exception>
		public IAcfDataType DataType {
			get {
				// The element's type is the array's element type. It cannot be set here; it
				// follows the array type.
				return _dataType == null ? null : ((IAcfArrayType)_dataType).ElementDataType;
			}
			set { throw new InvalidOperationException(); }
		}
		#endregion IIsa5ArrayField Members

		/// <summary>
		/// Returns the comment.
		/// </summary>
		/// <returns>The comment.
		/// </returns>
		protected override string GetCommentCore() {
			// The comment is stored on the array type, so every field of the same array shares one
			// comment.
			return ((IAcfCommentedPart)_dataType).Comment;
		}

		/// <summary>
		/// Sets the specified comment.
		/// </summary>
		/// <param name="comment">The comment.
		/// </param>
		protected override void SetCommentCore(string comment) {
			((IAcfCommentedPart)_dataType).Comment = comment;
		}

		/// <summary>
		/// Sets the specified name.
		/// </summary>
		/// <param name="newName">The new name.
		/// </param>
		protected override void SetNameCore(string newName) {
			// This stored name is never read back; the displayed name always comes from
			// GetNameCore.
			this.name = newName;
		}

		#region ICustomTypeDescriptor Members

		/// <summary>
		/// Returns a collection of custom attributes for this instance of a component.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.ComponentModel.AttributeCollection" /> containing the attributes for this object.
		/// </returns>
		AttributeCollection ICustomTypeDescriptor.GetAttributes() {
			return null;
		}

		/// <summary>
		/// Returns the class name of this instance of a component.
		/// </summary>
		/// <returns>
		/// The class name of the object, or null if the class does not have a name.
		/// </returns>
		string ICustomTypeDescriptor.GetClassName() {
			return base.GetType().Name;
		}

		/// <summary>
		/// Returns the name of this instance of a component.
		/// </summary>
		/// <returns>
		/// The name of the object, or null if the object does not have a name.
		/// </returns>
		string ICustomTypeDescriptor.GetComponentName() {
			return FullName;
		}

		/// <summary>
		/// Returns a type converter for this instance of a component.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.ComponentModel.TypeConverter" /> that is the converter for this object, or null if there is no <see cref="T:System.ComponentModel.TypeConverter" /> for this object.
		/// </returns>
		TypeConverter ICustomTypeDescriptor.GetConverter() {
			return null;
		}

		/// <summary>
		/// Returns the default event for this instance of a component.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.ComponentModel.EventDescriptor" /> that represents the default event for this object, or null if this object does not have events.
		/// </returns>
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() {
			return null;
		}

		/// <summary>
		/// Returns the default property for this instance of a component.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.ComponentModel.PropertyDescriptor" /> that represents the default property for this object, or null if this object does not have properties.
		/// </returns>
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() {
			return null;
		}

		/// <summary>
		/// Returns an editor of the specified type for this instance of a component.
		/// </summary>
		/// <param name="editorBaseType">A <see cref="T:System.Type" /> that represents the editor for this object.</param>
		/// <returns>
		/// An <see cref="T:System.Object" /> of the specified type that is the editor for this object, or null if the editor cannot be found.
		/// </returns>
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) {
			return null;
		}

		/// <summary>
		/// Returns the events for this instance of a component using the specified attribute array as a filter.
		/// </summary>
		/// <param name="attributes">An array of type <see cref="T:System.Attribute" /> that is used as a filter.</param>
		/// <returns>
		/// An <see cref="T:System.ComponentModel.EventDescriptorCollection" /> that represents the filtered events for this component instance.
		/// </returns>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) {
			return null;
		}

		/// <summary>
		/// Returns the events for this instance of a component.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.ComponentModel.EventDescriptorCollection" /> that represents the events for this component instance.
		/// </returns>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
			return null;
		}

		/// <summary>
		/// Returns the properties for this instance of a component using the attribute array as a filter.
		/// </summary>
		/// <param name="attributes">An array of type <see cref="T:System.Attribute" /> that is used as a filter.</param>
		/// <returns>
		/// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection" /> that represents the filtered properties for this component instance.
		/// </returns>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(this.GetType());

			foreach (object item in descriptors) {
				PropertyDescriptor descriptor = item as PropertyDescriptor;

				if (descriptor == null) {
					throw new InvalidCastException();
				}

				// Each property is wrapped in a proxy bound to this instance. The attribute filter
				// is ignored and every property of the type is returned.
				properties.Add(new PropertyDescriptorFieldProxy(this, descriptor, descriptor.Name));
			}

			return new PropertyDescriptorCollection(properties.ToArray());
		}

		/// <summary>
		/// Returns the properties for this instance of a component.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection" /> that represents the properties for this component instance.
		/// </returns>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		/// <summary>
		/// Returns an object that contains the property described by the specified property descriptor.
		/// </summary>
		/// <param name="pd">A <see cref="T:System.ComponentModel.PropertyDescriptor" /> that represents the property whose owner is to be found.
		/// </param>
		/// <returns>
		/// An <see cref="T:System.Object" /> that represents the owner of the specified property.
		/// </returns>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
			return this;
		}

		#endregion
	}
	#endregion class Isa5ArrayField
} // namespace ZalveLia.ObviFen.Control
