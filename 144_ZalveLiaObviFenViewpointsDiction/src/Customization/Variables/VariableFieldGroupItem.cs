/*
 * Presents one variable as a group item, using the group-specific sub-field model and sub-field
 * collection types of the base field whatever type argument the base supplies. Children reads the
 * base field list as a group collection. Parent is resolved lazily from the variable's parent's
 * dictionary-editor viewpoint and cached in _parent, while its setter forwards to the base
 * property.
 */
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables
{
    [TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<VariableFieldGroupItemDescriptor, VariableFieldGroupItem>))]
    public class VariableFieldGroupItem : VariableFieldBase
    {
        #region Fields
        /// <summary>
        /// Cache for the Parent getter; it stays null until a non-null viewpoint has been resolved.
        /// </summary>
        private IAcfElement _parent;
        #endregion

        #region Properties
        public VariableSubFieldCollectionGroups Children
        {
            // Yields null when GetFields returns a collection of another type.
            get { return this.GetFields() as VariableSubFieldCollectionGroups; }
        }

        [TypeConverter(typeof(GroupItemTypeConverter))]
        public override string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
            }
        }

        protected override VariableFieldModel GetViewpointVariableSubField<T>(IAcfElement element)
        {
            // The type argument is ignored, so every sub-field is built as a
            // VariableSubFieldModelGroupItem.
            return base.GetViewpointVariableSubField<VariableSubFieldModelGroupItem>( element);
        }

        protected override VariableSubFieldCollectionBase GetViewPointVariableSubFieldCollection<T>()
        {
            // Likewise ignores T and always requests a VariableSubFieldCollectionGroups, which is
            // what Children expects.
            return base.GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionGroups>();
        }

        public override IAcfElement Parent
        {
            // When the variable or its parent is null, or the viewpoint is not an IAcfElement,
            // null is assigned and returned, so the next read tries again.
            get { return _parent ?? ( _parent = (_variable != null && _variable.Parent != null) ? _variable.Parent.GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfElement : null ); }
            set { base.Parent = value; }
        }
        #endregion
        
        /// <summary>
        /// Builds an item with no backing variable; Parent then resolves to null.
        /// </summary>
        public VariableFieldGroupItem() : base (null)
        {
            
        }

        #region Constructors
        public VariableFieldGroupItem(IIsa5Variable variable) : base( variable )
		{
		}
		#endregion
	}
}
