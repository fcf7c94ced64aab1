/*
 * Adapts an IAcfField into the dictionary's DataType tree, forwarding name, comment, type, index
 * and full name to the wrapped field. The constructor passes the field's data type to the DataType
 * base and subscribes to the wrapped field's property changes. Dispose(true) removes that
 * subscription, and OnPropertyChanged relays only events sent by that field. Child fields are
 * built from the data type's field collection, each taken through its DictionaryEditor viewpoint,
 * so fields of a field appear as nested entries. The ElementType and StringSize setters do nothing
 * on an unchanged value and otherwise wrap the write in changing and changed notifications.
 */
namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    using System;
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;

    /// <summary>
    /// Class to represent a field in a dictionary.
    /// </summary>
    [System.ComponentModel.TypeDescriptionProvider(
        typeof(SingleTypeDescriptionProvider<DataTypeDescriptor, Field>))]
    public class Field : DataType, IAcfField
    {
        #region Fields

        private readonly IAcfField _field;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field(IAcfField field)
            : base(field.DataType)
        {
            _field = field;

            // This subscription is matched by the unsubscribe in Dispose; both pass the same null
            // second argument.
            this.SubscribeToListenerPropertyChanged(_field, null);
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override object GetViewpointCore(Guid viewpoint)
        {
            // The Aam viewpoint is the wrapped field itself, and every other viewpoint is resolved
            // by the wrapped field.
            if (viewpoint == AcfViewpoint.Aam)
            {
                return _field;
            }

            return _field.GetViewpoint(viewpoint);
        }

        #endregion

        #region Properties

        #region IAcfNamedPart

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                return _field.Name;
            }

            set
            {
                _field.Name = value;
            }
        }

        #endregion

        #region IAcfCommentedPart

        /// <inheritdoc/>
        public override string Comment
        {
            get
            {
                // Routed through the core methods so the null-to-empty rule in SetCommentCore
                // applies to this setter too.
                return this.GetCommentCore();
            }

            set
            {
                this.SetCommentCore(value);
            }
        }

        #endregion

        #region DataType

        /// <inheritdoc/>
        public override string TextElementType
        {
            get
            {
                return _field.DataType.Name;
            }

            set
            {
                // Resolves the text to a data type symbol and assigns it through ElementType, so
                // the same equality check and notifications apply.
                this.ElementType = this.GetAcfSymbol<IAcfDataType>(value);
            }
        }

        /// <inheritdoc/>
        public override IAcfDataType ElementType
        {
            get
            {
                return _field.DataType;
            }

            set
            {
                if (_field.DataType == value)
                {
                    return;
                }

                // StringSize is derived from the element type, so it is announced alongside. The
                // changed events come in reverse order, so each changing/changed pair nests.
                this.NotifyPropertyChanging("ElementType");
                this.NotifyPropertyChanging("StringSize");

                _field.DataType = value;

                this.NotifyPropertyChanged("StringSize");
                this.NotifyPropertyChanged("ElementType");
            }
        }

        /// <inheritdoc/>
        [System.ComponentModel.ReadOnly(true)]
        public override string Dimension
        {
            get
            {
                // Fields carry no dimension of their own. The value is always empty, writes are
                // ignored, and the property is marked read-only.
                return string.Empty;
            }

            set
            {
                return;
            }
        }

        /// <inheritdoc/>
        public override AcfReadWriteAccess AccessRights
        {
            get
            {
                // A field with no parent, or nested in another Field, is read-only. A field
                // directly under any other parent takes that parent's access rights; the cast
                // throws if the parent is not a DataType.
                if (this.Parent is Field || this.Parent == null)
                {
                    return AcfReadWriteAccess.Read;
                }

                return ((DataType)this.Parent).AccessRights;
            }
        }

        /// <inheritdoc/>
        protected override string GetCommentCore()
        {
            return _field.Comment;
        }

        /// <inheritdoc/>
        protected override void SetCommentCore(string comment)
        {
            // Null is stored as an empty string, so this setter never passes null to the wrapped
            // field.
            if (comment == null)
            {
                comment = string.Empty;
            }

            _field.Comment = comment;
        }

        /// <inheritdoc/>
        [System.ComponentModel.ReadOnly(true)]
        public override AcfStandardDataType StandardDataType
        {
            get
            {
                // Undefined is returned while the field has no data type.
                if (_field.DataType != null)
                {
                    return _field.DataType.StandardDataType;
                }

                return AcfStandardDataType.Undefined;
            }
        }

        /// <inheritdoc/>
        public override string StringSize
        {
            get
            {
                // A string element type gives its own length. An array type gives its element
                // type's length when that element is a string. Anything else yields null and so an
                // empty result. Example: an array whose element type is a string of length 20
                // yields "20".
                IAcfStringType acfStringType =
                    this.ElementType.StandardDataType == AcfStandardDataType.String
                    ? this.ElementType as IAcfStringType
                    : this.ElementType is IAcfArrayType
                      ? (this.ElementType as IAcfArrayType).ElementDataType as IAcfStringType
                      : null;

                if (acfStringType != null)
                {
                    return acfStringType.Length.ToString();
                }

                return string.Empty;
            }

            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                // Only a direct string type can be resized here. Any other element type, including
                // an array type, raises ArgumentException naming the field's data type.
                IAcfStringType acfStringType = this.ElementType as IAcfStringType;
                if (acfStringType == null)
                {
                    string message = string.Format(
                        ObviFen.Globalization.Viewpoints_Dictionary.ERROR_MESSAGE_UnsupportedFieldTypeAssignation,
                        _field.DataType.Name);
                    throw new ArgumentException(message);
                }

                // int.Parse throws FormatException for text that is not an integer. An unchanged
                // length returns without raising notifications.
                int length = int.Parse(value);
                if (length == acfStringType.Length)
                {
                    return;
                }

                this.NotifyPropertyChanging("StringSize");

                acfStringType.Length = length;

                this.NotifyPropertyChanged("StringSize");
            }
        }

        #endregion

        #region IAcfField

        /// <summary>
        /// The explicit interface members below forward straight to the wrapped field.
        /// </summary>
        int IAcfField.Index
        {
            get
            {
                return _field.Index;
            }
        }

        #endregion

        #region IAcfNamedPart

        string IAcfNamedPart.Name
        {
            get
            {
                return _field.Name;
            }

            set
            {
                _field.Name = value;
            }
        }

        string IAcfNamedPart.FullName
        {
            get
            {
                return _field.FullName;
            }
        }

        #endregion

        #region IAcfTypedElement

        /// <summary>
        /// Setting DataType through the interface writes the wrapped field directly, skipping the
        /// equality check and notifications that ElementType's setter performs.
        /// </summary>
        IAcfDataType IAcfTypedElement.DataType
        {
            get
            {
                return _field.DataType;
            }

            set
            {
                _field.DataType = value;
            }
        }

        #endregion

        /// <inheritdoc/>
        protected override IEnumerable<IAcfField> GetInitialFields()
        {
            // Children exist only when the data type exposes a field collection. Each child is the
            // DictionaryEditor viewpoint of the underlying field, and the cast throws if that
            // viewpoint is not an IAcfField. Other data types yield an empty sequence.
            IAcfFieldCollectionProvider fieldCollectionProvider =
                _field.DataType as IAcfFieldCollectionProvider;

            if (fieldCollectionProvider != null)
            {
                foreach (IAcfField field in fieldCollectionProvider.Fields)
                {
                    IAcfField dictionaryEditorField = (IAcfField)field.GetViewpoint(AcfViewpoint.DictionaryEditor);

                    yield return dictionaryEditorField;
                }
            }

            yield break;
        }

        /// <inheritdoc/>
        protected override IAcfCollection<IAcfField> GetHomologousFieldCollection()
        {
            // Returns the data type's own field collection, or null when the data type provides no
            // fields.
            IAcfFieldCollectionProvider fieldCollectionProvider = this._field.DataType as IAcfFieldCollectionProvider;
            if (fieldCollectionProvider != null)
            {
                return fieldCollectionProvider.Fields;
            }

            return null;
        }

        /// <inheritdoc/>
        public override string GetClassName()
        {
            // Class name is the wrapped field's full name.
            return _field.FullName;
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribes only on explicit disposal, undoing the constructor's subscription
            // before the base cleans up.
            if (disposing)
            {
                this.UnSubscribeFromListenerPropertyChanged(_field, null);
            }

            base.Dispose(disposing);
        }

        #region DataType

        /// <inheritdoc/>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Events from other senders are dropped here; those from the wrapped field are passed
            // on as homologous changes.
            if (sender == _field)
            {
                OnHomologousPropertyChanged(sender, e);
            }
        }

        #endregion

        #endregion
    }
}
