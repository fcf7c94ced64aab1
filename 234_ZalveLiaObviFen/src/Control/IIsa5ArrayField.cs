using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// An element of an array type, shown as a field whose data type is the array's element type.
    /// </summary>
    public interface IIsa5ArrayField : IAcfField
    {
    }
}
