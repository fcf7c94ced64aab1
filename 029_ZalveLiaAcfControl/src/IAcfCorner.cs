namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A corner: an operator POU drawn at the corner of a graphical network.
    /// </summary>
    public interface IAcfCorner : IAcfPou
    {
    }
}
