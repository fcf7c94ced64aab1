
/*
 * Empty abstract task base that joins AcfSymbolicElement to the IAcfTask contract.
 */
namespace ZalveLia.Acf.Control.Iec61131
{
    public abstract class AcfTask : AcfSymbolicElement, IAcfTask
    { }
}
