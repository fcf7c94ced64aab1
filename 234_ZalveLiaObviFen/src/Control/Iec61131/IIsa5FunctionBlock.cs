using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Defines a container for data, with an instance of the function block type containing that data.
	/// </summary>
	public interface IIsa5FunctionBlock : IAcfFunctionBlock, IIsa5FunctionBlockType, IIsa5Pou, IIsa5GloballyUniqueElement
	{
		/// <summary>
		/// Per-block generation settings; SymbolsMonitoringExtraBytes gives the extra bytes used
		/// when monitoring symbols.
		/// </summary>
		bool ShouldInitializeInstance { get; set; }
		int SFCFactor { get; set; }
		int SymbolsMonitoringExtraBytes { get; set; }
		IIsa5Library Library { get; }
	}
}
