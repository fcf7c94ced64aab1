/*
 * Root variable element of the dictionary view, built over an IIsa5Variable, which exposes its
 * sub-fields as Children. It pins the sub-field factory hooks to VariableSubFieldModel and
 * VariableSubFieldCollectionBase. Setting Alias can copy the new alias onto its children, but only
 * when the variable's data type is not a function block, structure or array.
 */
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using System.ComponentModel;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables
{
    [TypeDescriptionProvider(typeof (SingleTypeDescriptionProvider<VariableFieldDescriptor, VariableField>))]
    public class VariableField : VariableFieldBase
    {
        public VariableSubFieldCollectionBase Children
        {
            get
            {
                return this.GetFields();
            }
        }

        /// <summary>
        /// The type argument is ignored; sub-fields are always built as VariableSubFieldModel.
        /// </summary>
        protected override VariableFieldModel GetViewpointVariableSubField<T>(IAcfElement element)
        {
            return base.GetViewpointVariableSubField<VariableSubFieldModel>(element);
        }

        protected override VariableSubFieldCollectionBase GetViewPointVariableSubFieldCollection<T>()
        {
            return base.GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionBase>();
        }

        public VariableField()
            : base(null)
        {
        }

        public VariableField(IIsa5Variable variable)
            : base(variable)
        {
        }

        public override string Alias
        {
            get
            {
                return base.Alias;
            }
            set
            {
                // Assigning the current alias again does nothing, so the children are left
                // untouched.
                if (this.Alias != value)
                {
                    base.Alias = value;
                    // Composite types keep their children's own aliases. Only other types that
                    // have at least one child pass the alias down, and only to children that are
                    // VariableFieldModel.
                    if (Children != null && Children.Any() && DataType.StandardDataType != AcfStandardDataType.FunctionBlock &&
                        DataType.StandardDataType != AcfStandardDataType.Structure &&
                        DataType.StandardDataType != AcfStandardDataType.Array)
                    {
                        Children.OfType<VariableFieldModel>().ToList().ForEach(item => item.Alias = value);
                    }
                }
            }
        }
    }
}
