using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.Properties;

namespace LORLEVEX.Model.DPI.BasicParameters
{
	/// <summary>
	/// These are the data types of DPI Devices.
	/// </summary>
	[CLSCompliant(false)]
    public enum DpiParameterType
    {
        /// <summary>
        /// Invalid data.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Invalid_DisplayName")]
        Invalid = 0,
        /// <summary>
        /// Boolean, 1 byte.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Bool8_DisplayName")]
        Bool_8 = 1,
        /// <summary>
        /// Boolean, 2 bytes.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Bool16_DisplayName")]
        Bool_16 = 2,
        /// <summary>
        /// Boolean, 4 bytes.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Bool32_DisplayName")]
        Bool_32 = 3,
        /// <summary>
        /// Unsigned integer, 1 byte.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Byte_DisplayName")]
        Byte = 4,
        /// <summary>
        /// Signed integer, 2 bytes.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Int16_DisplayName")]
        Int16 = 5,
        /// <summary>
        /// Signed integer, 4 bytes.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Int32_DisplayName")]
        Int32 = 6,
        /// <summary>
        /// Character, 1 byte.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Char_DisplayName")]
        Char = 7,
        /// <summary>
        /// Real Number, 4 bytes.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ParameterType_Single_DisplayName")]
        Single = 8
    }
}
