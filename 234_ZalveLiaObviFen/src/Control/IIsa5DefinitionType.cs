/*
 * Combines the attribute, array, structure, data type, CRC, unique-identity, ordering and
 * typed-collection contracts into one definition type. It adds two settable sizes and a hook that
 * raises a property change by name.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using System;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5DefinitionType :
        IAcfAttributes,
        IIsa5ArrayType,
        IIsa5StructureType,
        IIsa5DataType,
        IIsa5CRC,
        IIsa5GloballyUniqueElement,
        IIsa5OrderedElement,
        IIsa5TypedElementCollectionProvider
    {
        Int32 FieldToDisplay { get; set; }
        int StringSize { get; set; }

        void PushPropertyChanged(String propName);
    }
}
