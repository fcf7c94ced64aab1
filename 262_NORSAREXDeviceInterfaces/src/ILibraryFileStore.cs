using System;
using System.Collections.Generic;

namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// Represents a LC object to obtain version members of the device.
	/// This objects can be used from the library tool Framework tool.
	/// </summary>
	public interface ILibraryFileStore
    {
        /// <summary>
		/// Verion of the file(f.e. maintained by the library tool).
		/// </summary>
        string FileVersion { get; }

        /// <summary>
		/// CCW Version of Device.
		/// </summary>
        string CCWVersion { get; set; }

        /// <summary>
        /// Released FW version of device.
        /// </summary>
        string LcSWVersion { get; set; }

        /// <summary>
        /// Device names of the device.
        /// </summary>
        IEnumerable<string> DeviceNames { get; set; }

        /// <summary>
        /// Reads version information of file.
        /// </summary>
        void Read();

        /// <summary>
        /// Writes version information to file.
        /// </summary>
        void Write();
	}
}
