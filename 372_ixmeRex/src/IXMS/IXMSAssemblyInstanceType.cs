/*
 * Assembly instances, where each value equals its instance number: 100 for input and 101 for
 * output.
 */
using System.ComponentModel;

namespace ixmeRex.IXMS
{
    public enum IXMSAssemblyInstanceType : byte
    {
        [Description("100 - Input")]
        Input100 = 100,
        [Description("101 - Output")]
        Output101 = 101
    }
}
