/*
 * Declares a lookup that returns the data type object matching a standard data type value.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
	public interface IIsa5StandardDataTypeFinder
	{
		/// <summary>
		/// The return type is the general data type interface.
		/// </summary>
		IAcfDataType FindStandardDataType(AcfStandardDataType standardDataType);
	}
}
