/*
 * A text language container of kind ST, named after that kind, with empty source by default.
 */
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Imperative.St
{
	public class Isa5StLanguageContainer : Isa5TextLanguageContainer
	{
		public Isa5StLanguageContainer()
			: this(string.Empty)
		{
		}

		public Isa5StLanguageContainer(string source)
			: base(AcfLanguageContainerKind.ST, AcfLanguageContainerKind.ST.ToString(), source)
		{
		}
	}
}
