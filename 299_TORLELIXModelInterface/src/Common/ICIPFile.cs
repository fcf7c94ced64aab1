using System.Linq;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Configuration object stored as a file made of fields.
    /// </summary>
    public interface ICIPFile : IConfigObject
    {
        bool IsSafetyConfigFile { get; set; }

        //
        //  this mean file size reading from device
        //
        uint ConfigDataSize { get; set; }
        /// <summary>
        /// True when ConfigDataSize, the size read from the device, is outside the MinDataSize to
        /// MaxDataSize range.
        /// </summary>
        bool IsConfigDataSizeInvalid { get; }

        /// <summary>
        /// Bounds that ConfigDataSize must fall within.
        /// </summary>
        uint MinDataSize { get; set; }
        uint MaxDataSize { get; set; }
        /// <summary>
        /// The size of the byte array of a packeted file container .
        /// </summary>
        /// <remarks>Do not use this in converting byte data to class instance.
        /// Use <c>ConfigDataSize</c> instead.
        /// </remarks>
        uint FileSize { get; }
        /// <summary>
        /// Format version of this file instance.
        /// </summary>
        ushort InstanceFormatVersion { get; }

        /// <summary>
        /// When true, the file should not be edited.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Adds a CIP field to the CIP file.
        /// </summary>
        /// <param name="field"></param>
        void AddField(ICIPField field);

        /// <summary>
        /// Retrieves the field given its fields index.
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        ICIPField GetField(int offset);

        /// <summary>
        /// Gets the value of the field given its fields index.
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        object GetFieldValue(int offset);

        /// <summary>
        /// Sets the value of the field given its fields index.
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="value"></param>
        void SetFieldValue(int offset, object value);
    }
}
