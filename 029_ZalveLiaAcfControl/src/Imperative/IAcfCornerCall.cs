namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A call of a corner POU.
    /// </summary>
    public interface IAcfCornerCall : IAcfPouCall
    {

    }
}
