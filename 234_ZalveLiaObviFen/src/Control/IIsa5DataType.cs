using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// A data type of the ISA5 model: carries a checksum and a help link (Isa5DataType in 068).
    /// </summary>
    public interface IIsa5DataType : IAcfDataType, IIsa5CRC
    {
        string HelpLink { get; }
    }
}
