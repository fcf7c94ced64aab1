/*
 * Classifies a data item as single value, array, structure or undefined.
 */
namespace ZalveLia.OPC.DA
{
    using System;

    public enum DataStructureType
    {
        Single,
        Array,
        Structure,
        NotDefined
    }
}
