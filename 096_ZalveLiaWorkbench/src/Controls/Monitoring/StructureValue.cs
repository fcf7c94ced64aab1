/*
 * Monitoring value for a structured variable, holding its structure type and one child value per
 * field. Setting the variable runs OnSetVariable, which reads the type and then rebuilds Fields,
 * so DataType is known before fields are created. Children shows only fields that pass
 * IsFieldHidden; SimpleValues flattens every field.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.DotNet.Util;

namespace ZalveLia.Workbench.Controls.Monitoring
{
    [DebuggerDisplay("{Reference}")]
    public class StructureValue : ValueBase
    {
        IAcfStructureType _dataType = null;
        readonly ObservableCollection<ValueBase> _fields = new ObservableCollection<ValueBase>();

        public StructureValue(VariableInstance instance, IAcfVariableAccess variableAccess, IAcfValue initialValue)
            : base(instance, variableAccess, initialValue)
        {
        }

        public IAcfStructureType DataType
        {
            get => _dataType;
            set
            {
                if (_dataType != value)
                {
                    _dataType = value;
                    NotifyPropertyChanged(() => DataType);
                }
            }
        }

        public ObservableCollection<ValueBase> Fields => _fields;

        public override System.Collections.Generic.IEnumerable<SimpleValue> SimpleValues => Fields.SelectMany(valueBase => valueBase.SimpleValues);

        public override System.Collections.Generic.IEnumerable<ValueBase> Children => Fields.Where(@field => !IsFieldHidden(@field));

        /// <summary>
        /// A field is hidden when its variable has the PartOfPackage flag or carries attributes
        /// including POU_EXPORTED; fields with no variable or no attributes stay visible.
        /// </summary>
        private bool IsFieldHidden(ValueBase valueBase)
        {
            if (valueBase.Variable  != null && valueBase.Variable.Status.HasFlag(AcfElementStatus.PartOfPackage))
                return true;

            var hasAttributes = valueBase.Variable as IAcfAttributes;
            if (hasAttributes != null)
            {
                if ((hasAttributes.Attributes & AcfAttribute.POU_EXPORTED) != AcfAttribute.POU_EXPORTED)
                    return false;
            }
            else
                return false;

            return true;
        }

        protected override void OnSetVariable()
        {
            base.OnSetVariable();
            // Throws InvalidCastException when the variable's data type is not a structure type.
            DataType = Variable != null ? (IAcfStructureType)Variable.DataType : null;

            if (DataType != null)
            {
                InitFields();
            }
        }

        void InitFields()
        {
            Fields.Clear();
            IAcfFieldCollectionProvider fieldProvider = DataType;
            // InitialValue must provide an indexed value collection; each field's value is taken
            // by field.Index, not by loop position.
            IAcfValueCollectionProvider valueProvider = (IAcfValueCollectionProvider)InitialValue;
            // Fields whose data type equals that of any variable returned here are skipped; the
            // Select is deferred, so it is enumerated again for each field.
            var bannedDataTypes = Variable.GetThreadElements<IAcfVariable>().Select(v => v.DataType);

            foreach (IAcfField field in fieldProvider.Fields)
            {
                if (!bannedDataTypes.Any(t => t == field.DataType))
                {
                    // For example, reference Main.s and field x give Main.s.x, which is parsed
                    // into its own variable access.
                    var fieldReference = Reference + "." + field.Name;
                    var variableAccess = Instance.CreateVariableAccess(fieldReference);
                    ValueBase item = ValueBase.CreateValue(Instance, variableAccess, valueProvider.Values[field.Index]);
                    Fields.Add(item);
                }
            }
        }
    }
}
