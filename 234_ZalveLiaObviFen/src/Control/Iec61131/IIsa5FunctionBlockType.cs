using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// The type side of an ISA5 function block (Isa5FunctionBlock in 068); no caller reads a
    /// member of its own.
    /// </summary>
    public interface IIsa5FunctionBlockType : IAcfFunctionBlock, ZalveLia.Acf.Control.IAcfPouInstanceType
    {
    }
}
