using System;

namespace ZalveLia.ObviFen.Control.Imperative
{
	[Serializable]
	public class Isa5ArgumentOutput : Isa5Argument, ZalveLia.Acf.Control.Imperative.IAcfArgumentOutput
	{
		/// <summary>
		/// An output argument is built with isInOut set to false.
		/// </summary>
		public Isa5ArgumentOutput()
			: base(isInOut: false)
		{
		}
	}
}
