using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// One dimension of an array type, from Lower to Upper.
    /// </summary>
    public interface IAcfArrayDimension : IAcfElement
    {
        long Lower { get; set; }
        long Upper { get; set; }
    }
}
