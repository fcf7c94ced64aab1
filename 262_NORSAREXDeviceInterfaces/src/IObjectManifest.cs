/*
 * Holds the device entry and the config-object entries of a manifest; entries can be added,
 * updated and checked for presence.
 */
using System.Collections.Generic;

namespace NORSAREX.Device.Interfaces
{
	public interface IObjectManifest
	{
		IDeviceManifestEntry Device { get; }
		IEnumerable<IConfigObjectManifestEntry> ConfigObjectManifestEntries { get; }
		void AddOrReplaceDevice(IDeviceData device);
		void AddOrUpdateManifestEntry(IConfigObjectManifestEntry entry);
		bool EntryExists(IConfigObjectManifestEntry entry);
	}
}
