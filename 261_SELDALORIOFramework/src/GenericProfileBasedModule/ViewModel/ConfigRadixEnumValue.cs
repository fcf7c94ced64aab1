/*
 * Each value equals its numeric base, except Ascii, which has no base and is 0.
 */
using System.Diagnostics.CodeAnalysis;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    public enum ConfigRadixEnumValue
    {
        Binary = 2,
        Decimal = 10,
        Hex = 16,
        Ascii = 0
    }
}
