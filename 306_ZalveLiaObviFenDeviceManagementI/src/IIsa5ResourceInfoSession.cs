using System;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Interface that represents an information session allowing to inquire information about a resource Virtual Machine.
    /// </summary>
    /// <remarks>
    /// There is two images on a VM : The running image ( the one that is running) and the stored image (the one that will replace the running image at the next Resource restart).
    /// Sessions allowing to get informations about these images exist.
    /// 
    /// This interface is not CLSCompliant due to methods taking uint arguments.
    /// </remarks>
    [System.CLSCompliant(false)]
    public interface IIsa5ResourceInfoSession : IIsa5InfoSession
    {
        /// <summary>
        /// Gets Crc of running version
        /// </summary>
        uint GetRunningImageCrc();

        /// <summary>
        /// Gets the version of the running image .
        /// </summary>
        uint GetRunningImageVersion();

        /// <summary>
        /// Gets the code execution date of the running image.
        /// </summary>
        DateTime GetRunningImageDate();

        /// <summary>
        /// Gets the crc of resource image in store
        /// </summary>
        uint GetStoredImageCrc();

        /// <summary>
        /// Gets the version of the stored image .
        /// </summary>
        uint GetStoredImageVersion();

        /// <summary>
        /// Gets the code execution date of the stored image.
        /// </summary>
        DateTime GetStoredImageDate();

        /// <summary>
        /// Gets informations about the last resource restart.
        /// </summary>
        IIsa5ResourceInfo GetResourceInfo();

        /// <summary>
        /// Gets informations about a program scheduled in a resource.
        /// </summary>
        /// <param name="pouNumber">The number of the program.</param>
        IIsa5PouInfo GetPouInfo(uint pouNumber);

        /// <summary>
        /// Gets informations about a program scheduled in a resource.
        /// </summary>
        /// <param name="pou">The program.</param>
        IIsa5PouInfo GetPouInfo(IIsa5Pou pou);
    }
}
