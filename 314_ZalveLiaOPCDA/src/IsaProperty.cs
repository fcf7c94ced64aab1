using System;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// These values are indexes into a variable's property array, so they must match the position
    /// of each field.
    /// </summary>
    public enum IsaProVariableField
    {
        // Offset constants for INT_VARIABLE property array.
        POUReference = 0,    // POU reference of variable
        /// <summary>
        /// The member name is spelled this way in the code, and other code refers to it by that
        /// name.
        /// </summary>
        VariableAdress = 1,    // address of variable in POU
        Alpha = 2,    // address of variable as letter
        Usadd = 3,    // address of variable as user
        Usaddorder = 4,    // numeric address of variable as user
        Type = 5,    // symbol table type of variable
        Memory = 6,    // variable memory (address of real variable)
        Access = 7,    // access to variable
        Bind = 8,    // variable physical binding
        /// <summary>
        /// Len equals the number of fields before it, 0 to 8, so it gives the array length.
        /// </summary>
        Len = 9,    // Max index of INT_VARIABLE fields
    };


    /// <summary>
    /// These are indexes into a type description's property array; the array fields are only
    /// meaningful for array types.
    /// </summary>
    public enum IsaProTypeField
    {
        // Offset constants for INT_TYPE_DESCRITPION property array.
        DataStructureType = 0,	// Data structure type
        Size = 1,	// Size
        Type = 2,	// Type 
        ArrayNbElements = 3,	// Number of elements in the array
        ArrayIXLType = 4,	// Array IXL type 
        ArrayNbDimension = 5,	// Number of dimension in the array
    }

    /// <summary>
    /// These are indexes for one field of a complex type: its type reference, its offset, and its
    /// string size.
    /// </summary>
    public enum IsaProFieldOfComplex
    {
        TypeRef = 0,
        Offset = 1,
        StringSize = 2,
    };
}
