using System;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// A structure data type of the ISA5 model (Isa5DefinitionType in 068).
    /// </summary>
    public interface IIsa5StructureType : IAcfStructureType, IIsa5DataType
    {
        /// <summary>
        /// Reloads the type of each field whose data type matches the predicate.
        /// </summary>
        void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate);
    }
}
