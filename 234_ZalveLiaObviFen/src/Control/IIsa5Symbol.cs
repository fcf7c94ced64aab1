/*
 * Declares a symbol: a variable that can also act as an alias and a direct variable, with wiring,
 * retain, direction, dimension and checksum settings.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
	public interface IIsa5Symbol : IIsa5Variable, IAcfAlias, IIsa5GloballyUniqueElement, IIsa5DirectVariable, IIsa5OrderedElement, IIsa5StringValueSynchronizer
	{
		bool HasDimension { get; set; }
		Isa5VariableTypeModifier TypeModifier { get; set; }
		string Wiring { get; set; }
		string AllowOPCWriteAccess { get; set; }
		/// <summary>
		/// Access to writes is held twice: once as a string and once as a value object.
		/// </summary>
		IAcfValue WriteAccessValue { get; set; }
		bool IsRetained { get; set; }
		Isa5Direction Direction { get; set; }
		int StringSize { get; set; }
		/// <summary>
		/// Both checksums are plain settable integers here, with no rule for how they are computed.
		/// </summary>
		int DimensionCRC { get; set; }
		int DataTypeCRC { get; set; }
		IIsa5LibraryReference LibraryReference { get; }
		void ChangeToWiredSymbol();
	}
}
