/*
 * Defines a seven-value enum of mask kinds, with Any first so it is the default value.
 */
using System;
using System.Windows.Controls;
using TORLELIX.DeviceDetailsView.Helpers;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.DeviceDetailsView.Helpers
{
    public enum MaskType
    {
        Any,
        Integer,
        Single,
        SafytyRelayName,
        Byte,
        UShort,
        UInt,
    }
}
