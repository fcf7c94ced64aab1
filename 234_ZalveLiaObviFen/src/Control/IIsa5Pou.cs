using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Defines an ZalveLia POU which represents the elements shared by all POU subtypes.
	/// </summary>
	public interface IIsa5Pou : IAcfPou, IIsa5OrderedElement, IIsa5CollectionItem, IIsa5TypedElementCollectionProvider
	{		
		/// <summary>Gets or sets the custom FBD setting of this POU.</summary>
		int CustomFBD { get; set; }

		/// <summary>Gets the name of this POU's group.</summary>
		string GroupName { get; }

		/// <summary>Gets or sets a flag that determines whether this POU has been generated for monitoring symbols.</summary>
		bool IsGeneratingMonitoringSymbols { get; set; }

		/// <summary>Gets or sets a flag that determines whether this POU is to be included in debug information.</summary>
		bool IsGenerateDebugInfo { get; set; }

		/// <summary>Gets or sets a flag that determines whether this POU is an IEC 61499 element.</summary>
		bool IsIec61499 { get; set; }

		/// <summary>Gets or sets the language used by this POU.</summary>
		Isa5Language Language { get; set; }

		/// <summary>Gets or sets a flag that determines whether this POU is an interrupt POU.</summary>
		bool IsInterrupt { get; set; }

		/// <summary>Gets a flag that determines whether this POU is encrypted.</summary>
		bool IsEncrypted { get; }
	}
}
