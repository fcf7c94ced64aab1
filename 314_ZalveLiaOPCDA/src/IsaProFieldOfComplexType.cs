/*
 * Describes data types read from a project. An IsaProType holds a type's kind, size and array
 * shape, and for complex types a list of IsaProFieldOfComplexType fields. Each field names its own
 * IsaProType with an offset, string size and direction, so types nest through their fields.
 */
using System.Collections;

namespace ZalveLia.OPC.DA
{
    public class IsaProFieldOfComplexType
    {
        public IsaProFieldOfComplexType(string name, IsaProType fieldType, uint vAOffset, uint fieldStringSize, uint direction)
        {
            Name = name;
            FieldType = fieldType;
            VAOffset = vAOffset;
            FieldStringSize = fieldStringSize;
            Direction = direction;
        }

        public string Name { get; set; }

        public IsaProType FieldType { get; set; }

        public uint VAOffset { get; set; }

        public uint FieldStringSize { get; set; }

        public uint Direction { get; set; }
    }

    public class IsaProType
    {
        private ArrayList typeFields = new ArrayList();
        private ArrayList dimensionList = new ArrayList();

        /// <summary>
        /// Name and IsaSize keep their defaults, null and 0.
        /// </summary>
        public IsaProType()
        {
            DataType = DataStructureType.NotDefined;
            ArrayNbDimension = 0;
            ArrayIXLType = 0;
            ArrayNbElements = 0;
        }

        public void AddChildField(IsaProFieldOfComplexType newField)
        {
            typeFields.Add(newField);
        }

        public ArrayList GetChildrenFields()
        {
            // Returns the live list, not a copy, so changes a caller makes alter this type.
            return typeFields;
        }

        public void AddDimension(ArrayRange newDimension)
        {
            dimensionList.Add(newDimension);
        }

        public void ClearDimension()
        {
            // Empties the dimension list only; ArrayNbDimension and ArrayNbElements keep their
            // values.
            dimensionList.Clear();
        }

        public ArrayList GetDimensionList()
        {
            // Also the live list, shared with the caller.
            return dimensionList;
        }

        public string Name { get; set; }

        public DataStructureType DataType { get; set; }

        /// <summary>
        /// VariableType.ISaSize
        /// </summary>
        public uint IsaSize { get; set; }

        public IsaVariableIXLSimpleType PlcType { get; set; }

        public uint ArrayNbDimension { get; set; }

        public uint ArrayIXLType { get; set; }

        public uint ArrayNbElements { get; set; }
    }
}
