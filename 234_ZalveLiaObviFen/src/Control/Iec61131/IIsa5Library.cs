using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using System;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Defines the root container holding all ZalveLia library content.
	/// </summary>
	public interface IIsa5Library : IAcf61131Library, IIsa5ReservedWordFinder, IIsa5TypedElementCollectionProvider, IIsa5GuidPart
	{
		/// <summary>
		/// Version and LibraryType are integers, while DBVersion is kept as a string.
		/// </summary>
		int Version { get; }
		int LibraryType { get; }
		string DBVersion { get; }
		/// <summary>
		/// Builds a name from a wiring protocol string.
		/// </summary>
		string MakeNameFromWiringProtocol(string Wiring);
	}
}
