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
	// The library also holds the defined words and names its maker and product (210 reads both;
	// 068's Isa5Library implements IAcfDefinedWordCollectionProvider and IAcfModuleInfo).
	public interface IIsa5Library : IAcf61131Library, IIsa5ReservedWordFinder, IIsa5TypedElementCollectionProvider, IIsa5GuidPart,
		ZalveLia.Acf.Control.IAcfDefinedWordCollectionProvider, ZalveLia.Acf.Core.Shell.IAcfModuleInfo,
		// The networks and network infos of the library (068's XML import looks them up through this interface).
		ZalveLia.Acf.Control.Network.IAcfNetworkCollectionProvider, ZalveLia.Acf.Control.Network.IAcfNetworkInfoCollectionProvider,
		// The library is a document bound to its project file (068's resources read its Moniker and folders).
		ZalveLia.Acf.Core.Authoring.IAcfDocument, ZalveLia.Acf.Core.Authoring.IAcfFileSystemBound
	{
		/// <summary>
		/// Version and LibraryType are integers, while DBVersion is kept as a string.
		/// </summary>
		new int Version { get; }
		int LibraryType { get; }
		string DBVersion { get; }
		/// <summary>
		/// Builds a name from a wiring protocol string.
		/// </summary>
		string MakeNameFromWiringProtocol(string Wiring);
		/// <summary>
		/// The identifier under which the library's feature matrix is kept (068's Isa5Library).
		/// </summary>
		ZalveLia.Acf.IAcfId CamId { get; }
		// The online session of the library (068's language containers arm breakpoints through it).
		ZalveLia.Acf.Fieldbus.Monitor.IAcfOnlineSessionManager OnlineSessionManager { get; }
	}
}
