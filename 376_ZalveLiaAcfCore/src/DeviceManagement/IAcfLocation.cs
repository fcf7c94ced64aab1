using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A position in the text of a language container.
    /// </summary>
    public interface IAcfLocation : IAcfPart
    {
        uint Line { get; }
        uint Column { get; }
    }
}
