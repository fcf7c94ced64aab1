/*
 * Declares two enums for the parameter view models: ParameterCellType names the kinds of control a
 * parameter can use, and DataSize names the width and kind of a value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using LORLEVEX.Utilities;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.View;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    public enum ParameterCellType
    {
        TextBlock,
        ComboBox,
        DIB,
        BitEnum
    }

    public enum DataSize
    {
        Bool_8,
        Bool_16,
        Bool_32,
        Byte,
        SignedInt16,
        SignedInt32,
        UnsignedInt16,
        UnsignedInt32,
        Char,
        Float
    }
}
