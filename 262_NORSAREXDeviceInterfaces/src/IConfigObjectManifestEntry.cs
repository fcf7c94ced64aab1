/*
 * One manifest entry for a config object: its class code, instance id, revision, stream type and
 * Uri.
 */
using System;

namespace NORSAREX.Device.Interfaces
{
	public interface IConfigObjectManifestEntry
	{
		int ClassCode { get; }
		int InstanceId { get; }
		bool IsCIPFile { get; }
		string Revision { get; }
		string StreamType { get; set; }
		Uri Uri { get; }
		bool EntryIsEqual(IConfigObjectManifestEntry otherEntry);
	}
}
