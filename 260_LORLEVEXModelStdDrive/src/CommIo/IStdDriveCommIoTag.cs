using System.Collections.Generic;
using LORLEVEX.Utilities.CIP;

namespace LORLEVEX.Model.StdDrive.CommIo
{
    /// <summary>
    /// Defines the methods and properties that are unique to a comm io tag.
    /// </summary>
    public interface IStdDriveCommIoTag
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }
        
        /// <summary>
        /// Gets a value indicating whether this instance is pad.
        /// </summary>
        /// <value><c>true</c> if this instance is pad; otherwise, <c>false</c>.</value>
        bool IsPad { get; }

        /// <summary>
        /// Gets the type of the tag.
        /// </summary>
        /// <value>The type of the tag.</value>
        CipDataType TagType { get; }

        /// <summary>
        /// Gets the bit names.
        /// </summary>
        /// <value>The bit names.</value>
        ICollection<string> BitNames { get; }

        /// <summary>
        /// Gets the datalink.
        /// </summary>
        /// <value>The datalink.</value>
        IStdDriveDatalinkValue Datalink { get; }
    }
}
