using ZalveLia.Acf;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// The call stack of a debug session.
    /// </summary>
    public interface IAcfStackFrameCollectionProvider : IAcfServiceProviderElement
    {
        IAcfCollection<IAcfStackFrame> StackFrames { get; }
    }
}
