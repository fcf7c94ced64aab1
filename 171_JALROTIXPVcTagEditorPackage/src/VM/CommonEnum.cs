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
}
