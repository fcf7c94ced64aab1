/*
 * Enums for CIP values: the two EPath encodings, ISO character-set codes and byte codes that tag
 * string structures. Each member has an explicit number, except EPathType, whose Packed and Padded
 * take 0 and 1.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TORLELIX.ModelInterface.Common
{
    //Some enums belong to CIP specification.
    #region public enums
    public enum EPathType
    {
        Packed,
        Padded
    }

    /// <summary>
    /// ISO Code pages
    /// </summary>
    public enum CharSet : short
    {
        ISO_8859_1 = 4,
        ISO_8859_2 = 5,
        ISO_8859_3 = 6,
        ISO_8859_4 = 7,
        ISO_8859_5 = 8,
        ISO_8859_6 = 9,
        ISO_8859_7 = 10,
        ISO_8859_8 = 11,
        ISO_8859_9 = 12,
        ISO_10646_UCS_2 = 1000,
    }

    public enum StringStructType : byte
    {
        String2 = 0xD5,
        StringN = 0xD9,
        ShortString = 0xDA,
        String = 0xD0,
    }
    #endregion public enums


}
