using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using System;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Defines a value in ZalveLia.
	/// </summary>
	public interface IIsa5Value : IAcfValue, IFormattable
	{
		/// <summary>Gets or sets the object this element represents.</summary>
		object Value { get; set; }
	}
}
