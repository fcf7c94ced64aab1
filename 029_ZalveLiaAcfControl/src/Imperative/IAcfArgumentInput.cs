namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An input argument of a POU call.
    /// </summary>
    public interface IAcfArgumentInput : IAcfArgument
    {

    }
}
