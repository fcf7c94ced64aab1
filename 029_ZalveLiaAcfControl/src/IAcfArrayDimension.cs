using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// One dimension of an array type, from Lower to Upper: a range (068 hands dimensions on where ranges are asked).
    /// </summary>
    public interface IAcfArrayDimension : IAcfElement, IAcfRange
    {
        long Lower { get; set; }
        long Upper { get; set; }
    }
}
