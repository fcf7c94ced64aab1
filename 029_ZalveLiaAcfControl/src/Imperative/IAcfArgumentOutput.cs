namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An output argument of a POU call.
    /// </summary>
    public interface IAcfArgumentOutput : IAcfArgument
    {

    }
}
