/*
 * Direction of an assembly: 0 for Input, 1 for Output.
 */
namespace ixmeRex.IXMS
{
    public enum IXMSAssemblyType : byte
    {
        Input = 0,
        Output = 1
    }
}
