/*
 * Declares a symbol whose wiring can target a complex value, with methods to read, set, apply,
 * remove and announce that wiring.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
	public interface IIsa5WireComplexSymbol : IIsa5Symbol, IAcfAlias
	{
		IAcfComplexValue WiringComplex { get; set; }
		/// <summary>
		/// Both the get and set methods take an index, a wiring string and the field collection
		/// that describes the complex value.
		/// </summary>
		string GetComplexWiring(int iIndex, string sWiring, IAcfCollection<IAcfField> fields);
		string SetComplexWiring(int iIndex, string sWiring, IAcfValue value, IAcfCollection<IAcfField> fields);
		void WireComplexVar(string sWiring);
		void UnWireComplexVar(string sWiring);
		IAcfValue CreateSimpleWiringBodyValue(string value, IAcfDataType dataType);
		IAcfValue CreateComplexWiringBodyValue(string value, IAcfCollection<IAcfField> fields);
		void NotifyComplexWiring();
	}
}
