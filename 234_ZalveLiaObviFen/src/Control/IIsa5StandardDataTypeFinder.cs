using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DataModel;
using ZalveLia.Acf.EnvelopeGeneration;
using ZalveLia.Acf.IECGeneration;
using ZalveLia.Acf.Plc;
using ZalveLia.Acf.ViewpointContainment;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DataModel;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Looks up the data type object that corresponds to a standard data type, so callers share one
	/// instance per standard type.
	/// </summary>
	public interface IIsa5StandardDataTypeFinder
	{
		IAcfDataType FindStandardDataType(AcfStandardDataType standardDataType);
	}
}
