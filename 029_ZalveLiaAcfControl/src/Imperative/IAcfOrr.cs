namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An OR box of graphical code: its output is on when one of its inputs is.
    /// </summary>
    public interface IAcfOrr : IAcfIfThen
    {

    }
}
