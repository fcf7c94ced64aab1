using ZalveLia.Acf.Control.Iec61131;
using System;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Defines a function containing Boolean logic and elementary data manipulation (adding, etc.).
	/// </summary>
	public interface IIsa5Function : IIsa5Pou, IAcfFunction, IIsa5GloballyUniqueElement
	{
		/// <summary>
		/// Numeric identifier of the function, stored as a long; read-only here.
		/// </summary>
		long IdentifierNumber { get; }
		Isa5ConversionDirection ConversionDirection { get; set; }
		IIsa5Library Library { get; }
	}
}
