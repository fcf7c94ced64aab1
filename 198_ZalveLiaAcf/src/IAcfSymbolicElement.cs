using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
	/// <summary>
	/// Indicate that an interface has symbolic information about other object such as V item...
	/// </summary>
    public interface IAcfSymbolicElement : IAcfElement, IAcfNamedPart
    {
    }
}
