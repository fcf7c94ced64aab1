/*
 * The device part of a manifest: its catalog number, product code and three revision values.
 */
using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces
{
	public interface IDeviceManifestEntry
	{
		string CatalogNumber { get; }
		string ProductCode { get; }
		MajorMinorRevision CCWRevision { get; }
		MajorMinorRevision LcFwRevision { get; }
		MajorMinorRevision LcSwRevision { get; }
	}
}
