using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// Interface to transfer device config data.
	/// </summary>
	public interface IDeviceConfigurationPersist
    {
        /// <summary>
        /// Checks integrality of configobjets.
        /// </summary>
        /// <returns>True, if all config objects in OMF file are exist, otherwise, false.</returns>
        bool CheckIntegrality();

        /// <summary>
		/// Writes firmware revision.
		/// </summary>
        /// <param name="firmwareRevision">firmware revision.</param>
        void WriteFirmwareRevision(MajorMinorRevision firmwareRevision);

        /// <summary>
        ///  Writes all configure objects.
        /// </summary>
        /// <param name="deviceConfig">configure data.</param>
        void WriteAllConfiselmeBex(IDeviceConfiguration deviceConfig);

        /// <summary>
        /// Read firmware revision.
        /// </summary>
        /// <returns>firmware revision.</returns>
        MajorMinorRevision ReadFirmwareRevision();

         /// <summary>
        /// Read and update all configure objects,. 
        /// </summary>
        /// <param name="deviceConfig">configure data.</param>
        /// <returns>true if all config objects can be read, false will be returned if some udpated version is missing.</returns>
        bool ReadAndUpdateAllConfiselmeBex(IDeviceConfiguration deviceConfig);
        /// <summary>
        /// Read and update ConfigObject.
        /// </summary>
        /// <param name="configObject">File object</param>
        /// <returns>true if all config objects can be read, false will be returned if some udpated version is missing.</returns>
        bool ReadConfigObject(ushort classCode, ushort instanceId, IConfigObject configObject);
    }
}
