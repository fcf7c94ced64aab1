/*
 * Wraps an IIsa5ArrayType for the dictionary editor, holding it both as the base DataType's
 * wrapped type and in its own array field. Element type, text element type and string size read
 * and write through to the wrapped array's element data type, with changing and changed
 * notifications raised around writes. Property changes raised by the wrapped array go to the base
 * OnHomologousPropertyChanged, which relays them under editor property names. Status and access
 * rights compare the Aam viewpoint roots of this element and its parent, so an element under a
 * different root is orphan and read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    public class ArrayType : DataType, IAcfArrayType 
    {
        /// <summary>
        /// Same object as the base class's wrapped type, typed as an array; set in the constructor
        /// or Init and read by every accessor below.
        /// </summary>
        private IAcfArrayType _array;

        /// <summary>
        /// Rebinds to a new component: a null or non-IIsa5ArrayType argument throws
        /// ArgumentNullException before anything changes, then the base rebinds its wrapped type
        /// and the array field is reset and subscribed.
        /// </summary>
        public override void Init(object component)
        {
            var value = component as IIsa5ArrayType;
            if (value == null)
                throw new ArgumentNullException("component");

            base.Init(component);
            Init(value);
        }

        #region ctor

        /// <summary>
        /// The base constructor stores the array as the wrapped data type, then the private Init
        /// stores it again as an array and subscribes to its property changes, which
        /// OnPropertyChanged filters.
        /// </summary>
        public ArrayType(IIsa5ArrayType arrayType)
            : base(arrayType)
        {
            Init(arrayType);
        }

        private void Init(IIsa5ArrayType arrayType)
        {
            _array = arrayType;
            SubscribeToListenerPropertyChanged(_array, null);
        }

        #endregion

        #region DataType overrides

        public override string TextElementType
        {
            get 
            { 
                return _array.ElementDataType.Name; 
            }

            // Setting the current name does nothing; otherwise the name is resolved to a data type
            // symbol and assigned through ElementType, and a "DataType" notification is pushed on
            // the wrapped type when it is an IIsa5DefinitionType.
            set
            {
                if (TextElementType == value)
                    return;

                ElementType = this.GetAcfSymbol<IAcfDataType>(value);
                var elementType = GetDataType();
                if (elementType != null && elementType is IIsa5DefinitionType)
                {
                    (elementType as IIsa5DefinitionType).PushPropertyChanged("DataType");
                }
            }
        }

        public override string Dimension
        {
            get
            {
                return base.Dimension;
            }

            // Only a changed value reaches the base setter, which rebuilds the dimensions; a
            // "Dimension" notification is then pushed on the wrapped type when it is an
            // IIsa5DefinitionType.
            set
            {
                if (Dimension != value)
                {
                    base.Dimension = value;
                    var elementType = GetDataType();
                    if (elementType != null && elementType is IIsa5DefinitionType)
                    {
                        (elementType as IIsa5DefinitionType).PushPropertyChanged("Dimension");
                    }
                }
            }
        }

        public override IAcfDataType ElementType
        {
            get { return _array.ElementDataType; }

            set
            {
                NotifyPropertyChanging("ElementType");

                _array.ElementDataType = value;

                NotifyPropertyChanged("ElementType");

                if (value.StandardDataType != AcfStandardDataType.String)
                {
                    StringSize =null;
                }
            }
        }                      

        public override string StringSize
        {
            // Empty unless the element type is an IAcfStringType, otherwise its length as text,
            // for example "20" for a length of 20.
            get 
            {
                if (_array == null || !(_array.ElementDataType is IAcfStringType))
                    return string.Empty;

                return ((IAcfStringType)_array.ElementDataType).Length.ToString();
            }

            // Null or empty input is ignored. The element type must be a standard String type that
            // is also an IAcfStringType, or an ArgumentException naming the element type is
            // thrown; the text goes through int.Parse, so "abc" throws FormatException, and a size
            // equal to the current length, such as "32" on a length of 32, changes nothing and
            // raises no notifications.
            set 
            {
                if (string.IsNullOrEmpty(value))
                    return;

                var dt = _array.ElementDataType.StandardDataType == AcfStandardDataType.String ? _array.ElementDataType as IAcfStringType : null;

                if (dt == null)
                {
                    var msg = string.Format(Viewpoints_Dictionary.ERROR_MESSAGE_UnsupportedFieldTypeAssignation, _array.ElementDataType.Name);
                    throw new ArgumentException(msg);
                }
                    
                var size = int.Parse(value);

                if (size == dt.Length)
                    return;

                NotifyPropertyChanging("StringSize");
                dt.Length = size;
                NotifyPropertyChanged("StringSize");
            }
        }
        #endregion

        #region Element overrides

        /// <summary>
        /// An element whose Aam viewpoint has a different root from its parent's Aam viewpoint is
        /// orphan; if either viewpoint is missing the base status applies. A non-null Parent must
        /// implement IAcfViewpointProvider or the cast throws.
        /// </summary>
        protected override AcfElementStatus GetStatusCore()
        {
            var parent = Parent != null ? ((IAcfViewpointProvider)Parent).GetViewpoint(AcfViewpoint.Aam) as IAcfElement : null;
            var self = GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
            
            if (parent != null && self != null && parent.Root != self.Root)
                return AcfElementStatus.Orphan;

            return base.GetStatusCore();
        }

        #endregion

        /// <summary>
        /// Uses the same root comparison as GetStatusCore, so an orphan element is read-only
        /// whatever the base rights are.
        /// </summary>
        public override AcfReadWriteAccess AccessRights
        {
            get
            {
                var parent = Parent != null ? ((IAcfViewpointProvider)Parent).GetViewpoint(AcfViewpoint.Aam) as IAcfElement : null;
                var self = GetViewpoint(AcfViewpoint.Aam) as IAcfElement;

                if (parent != null && self != null && parent.Root != self.Root)
                    return AcfReadWriteAccess.ReadOnly;

                return  base.AccessRights;
            }
        }

        /// <summary>
        /// Unsubscribes from the wrapped array before the base disposal, pairing the subscription
        /// made in Init.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnSubscribeFromListenerPropertyChanged(_array, null);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a bracketed lower..upper list: dimensions 0..9 and 1..3 give "[0..9,1..3]", and
        /// an array without dimensions gives an empty string, unlike Dimension, which omits the
        /// brackets.
        /// </summary>
        public static string FormatDimensions(IAcfArrayType arrayType)
        {
            string dimensions = string.Empty;

            foreach (IAcfArrayDimension dim in arrayType.ArrayDimensions)
            {
                if ( dimensions.Length == 0 )
                    dimensions += "[";
                else
                    dimensions += ",";

                dimensions += string.Format("{0}..{1}", dim.Lower, dim.Upper);
            }
            
            if (dimensions.Length != 0)
                dimensions += "]";

            return dimensions;
        }

        #region IIsa5ArrayType Members

        IAcfDataType IAcfArrayType.ElementDataType
        {
            get
            {
                return ElementType;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IAcfCollection<IAcfArrayDimension> ArrayDimensions { get { return new AcfCollection<IAcfArrayDimension>(); } }

        /// <summary>
        /// Crea una dimensión para el arreglo
        /// </summary>
        /// <returns> <see cref="IAcfArrayDimension"/></returns>
        public IAcfArrayDimension CreateArrayDimension()
        {
            // The new dimension comes from the wrapped array and is handed back as its
            // DictionaryEditor viewpoint; the cast throws if that viewpoint is not an
            // IAcfArrayDimension.
            return (IAcfArrayDimension)((IAcfViewpointProvider)_array.CreateArrayDimension()).GetViewpoint(AcfViewpoint.DictionaryEditor);
        }

             #endregion

        /// <summary>
        /// Only events from the wrapped array go on to OnHomologousPropertyChanged; events from any
        /// other sender stop here and the base handler is not called.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == _array)
                OnHomologousPropertyChanged(sender, e);
        }
    }
}
