using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// The data type of a function block instance.
    /// </summary>
    public interface IAcfFunctionBlockInstance : IAcfDataType
    {

    }
}
