/*
 * Sub-field element of a variable in the dictionary view, built from the variable, its parent
 * VariableFieldModel and the underlying IAcfField. It builds its own children the same way
 * VariableField does, so a sub-field can hold further sub-fields. Its Alias is read from the
 * underlying variable for function block members and is empty for structure and array members.
 * Writing Alias copies the value onto its children.
 */
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables
{
    [TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<VariableFieldDescriptor, VariableSubFieldModel>))]
    public class VariableSubFieldModel : VariableSubFieldModelBase
    {
        public VariableSubFieldModel()
            : base(null, null, null)
        {
        }

        public VariableSubFieldModel(IIsa5Variable variable, VariableFieldModel parent, IAcfField field)
            : base(variable, parent, field)
        {
        }

        public VariableSubFieldCollectionBase Children
        {
            get
            {
                return this.GetFields();
            }
        }

        protected override VariableFieldModel GetViewpointVariableSubField<T>(IAcfElement element)
        {
            return base.GetViewpointVariableSubField<VariableSubFieldModel>(element);
        }

        protected override VariableSubFieldCollectionBase GetViewPointVariableSubFieldCollection<T>()
        {
            return base.GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionBase>();
        }
        
        /// <summary>
        /// ReadOnly only changes how property grids and type descriptors present the property; code
        /// can still call the setter.
        /// </summary>
        [ReadOnly(true)]
        public override string Alias
        {
            get
            {
                // A function block member shows the alias of the variable behind it. If that
                // variable is not an IAcfAlias, the structure and array checks decide, and then
                // base.Alias.
                if (FunctionBlockField != null && FunctionBlockField.AdapteeVariable is IAcfAlias)
                {
                    return ((IAcfAlias)FunctionBlockField.AdapteeVariable).Alias;
                }
                else if (StructureField != null)
                {
                    return string.Empty;
                }
                else if (ArrayField != null)
                {
                    return string.Empty;
                }

                return base.Alias;
            }
            set
            {
                base.Alias = value;
                // Unlike VariableField, there is no equality check and no data-type filter. Every
                // VariableFieldModel child receives the value, and VariableSubFieldModel children
                // pass it further down.
                if (Children != null && Children.Any())
                {
                    Children.OfType<VariableFieldModel>().ToList().ForEach(item => item.Alias = value);
                }
            }
        }
    }
}
