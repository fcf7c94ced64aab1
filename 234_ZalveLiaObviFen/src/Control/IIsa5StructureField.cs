/*
 * Declares a structure field that is globally unique and ordered among its siblings.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
	public interface IIsa5StructureField : IAcfField, IIsa5GloballyUniqueElement, IIsa5OrderedElement
	{
		/// <summary>
		/// Links the field to a library and holds a settable string size.
		/// </summary>
		IIsa5Library Library { get; set; }
		int StringSize { get; set; }
	}
}
