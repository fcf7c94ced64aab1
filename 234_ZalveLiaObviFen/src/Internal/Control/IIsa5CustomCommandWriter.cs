using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Internal.Control
{
    /// <summary>
    /// Sends a numbered custom command for an element (a resource) to the controller; a library
    /// offers it through its services.
    /// </summary>
    public interface IIsa5CustomCommandWriter
    {
        void WriteCustomCommand(int command, IAcfSymbolicElement element);
    }
}
