using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control.Iec61499
{
	/// <summary>
	/// A program of a resource written as an IEC 61499 network (the part a library or a resource
	/// creates for this type).
	/// </summary>
	public interface IIsa5Iec61499Program : IIsa5Program
	{
	}
}
