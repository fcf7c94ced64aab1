using System;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    // For action undo and redo
    public enum ActionType 
    { 
        ItemAdd, 
        ItemRemove, 
        ItemChange, 
        ItemPaste 
    }

    /// <summary>
    /// Converted to and from runtime type codes by DataTypes, so reordering the values may change
    /// those codes.
    /// </summary>
    public enum DataType
    {
        unsupported,
        int16,
        int32,
        real, 
        String, 
        Boolean,
        int8,
        uint8, 
        uint16, 
        uint32
    }

    /// <summary>
    /// What a tag's runtime property write gives back: accepted, refused, or no tag manager to ask.
    /// </summary>
    public enum VerifyResult
    {
        NothingToVerify = -1,
        Fail = 0,
        Ok = 1
    }

    /// <summary>
    /// Columns of an external tag row, as the grid shows them and as pasted or imported rows give
    /// them.
    /// </summary>
    public enum VMExtTagProperty
    {
        Name, Type, Address, Controller, Description, RawMin, RawMax, AccessType, UpdateRate, Scaling,
        RawLow, RawHigh, ScaleLow, ScaleHigh
    }

    /// <summary>
    /// Columns of a memory tag row.
    /// </summary>
    public enum VMMemTagProperty
    {
        Name, Type, Retentive, InitialValue, Description
    }
}
