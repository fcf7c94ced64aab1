using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Defines a public or private declaration item that appears within a POU parameter specification.
	/// </summary>
	public interface IIsa5Parameter : IAcfVariable, IAcfAlias, IIsa5OrderedElement, IIsa5StringValueSynchronizer
	{
		/// <summary>
		/// Direction is read-only here, unlike on a symbol, so it is fixed once the parameter
		/// exists.
		/// </summary>
		Isa5VariableTypeModifier TypeModifier { get; set; }
		int StringSize { get; set; }
		IIsa5LibraryReference LibraryReference { get; }
		bool HasDimension { get; set; }
		int DimensionCRC { get; set; }
		Isa5ParameterDirection Direction { get; }
	}
}
