using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	/// <summary>
	/// Represents an ZalveLia 5 SFC graphical broken line.
	/// </summary>
	public class Isa5SfcBrokenLine : AcfBrokenLine
	{
	}
}
