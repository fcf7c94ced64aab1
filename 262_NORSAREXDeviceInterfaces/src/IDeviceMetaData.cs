/*
 * Looks up config ids and definitions by key and exposes the metadata parser.
 */
namespace NORSAREX.Device.Interfaces
{
	public interface IDeviceMetaData
	{
		string GetConfigId(string catalogName, ushort productCode, string firmware, string partialKey);
		string GetConfigObjDefinition(string key);
		IDeviceMetaDataParser MetaDataParser { get; }
	}
}
