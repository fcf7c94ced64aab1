using System;

namespace ZalveLia.ObviFen.Control.Imperative
{
	[Serializable]
	public class Isa5ArgumentOutput : Isa5Argument, ZalveLia.Acf.Control.Imperative.IAcfArgumentOutput
	{
		/// <summary>
		/// An output argument is built with isInput set to false.
		/// </summary>
		public Isa5ArgumentOutput()
			: base(isInput: false)
		{
		}
	}
}
