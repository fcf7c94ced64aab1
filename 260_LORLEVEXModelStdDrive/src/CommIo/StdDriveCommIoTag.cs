using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;

namespace LORLEVEX.Model.StdDrive.CommIo
{
    /// <summary>
    /// This class implements the IStdDeviceCommIoTag.
    /// </summary>
    public class StdDriveCommIoTag : IStdDriveCommIoTag
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StdDriveCommIoTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isPad">if set to <c>true</c> [is pad].</param>
        /// <param name="tagType">Type of the tag.</param>
        public StdDriveCommIoTag(string name, bool isPad, CipDataType tagType)
            : this(name, isPad, tagType, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StdDriveCommIoTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isPad">if set to <c>true</c> [is pad].</param>
        /// <param name="tagType">Type of the tag.</param>
        /// <param name="datalink">The datalink.</param>
        public StdDriveCommIoTag(string name, bool isPad, CipDataType tagType, IStdDriveDatalinkValue datalink)
            : this(name, isPad, tagType, datalink, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StdDriveCommIoTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isPad">if set to <c>true</c> [is pad].</param>
        /// <param name="tagType">Type of the tag.</param>
        /// <param name="datalink">The datalink.</param>
        /// <param name="bitNames">The bit names.</param>
        public StdDriveCommIoTag(string name, bool isPad, CipDataType tagType, IStdDriveDatalinkValue datalink, IEnumerable<string> bitNames)
        {
            // All properties are set only here, so a tag's contents never change after
            // construction.
            this.Name = name;
            this.IsPad = isPad;
            this.TagType = tagType;
            this.Datalink = datalink;
            // BitNames stays null for every tag type except the bit-field types.
            this.BitNames = null;

            switch (tagType)
            {
                // For bit-field types the bit names are required and throw when null. The sequence
                // is copied, so later changes to the caller's collection are not seen.
                case CipDataType.Bits8:
                case CipDataType.Bits16:
                case CipDataType.Bits32:
                case CipDataType.Bits64:
                    Guard.ArgumentNotNull(bitNames, "bitNames");
                    this.BitNames = new ReadOnlyCollection<string>(new List<string>(bitNames));
                    break;
                default:
                    break;
            }
        }

        #region IStdDeviceCommIoTag Members

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is pad.
        /// </summary>
        /// <value><c>true</c> if this instance is pad; otherwise, <c>false</c>.</value>
        public bool IsPad { get; private set; }

        /// <summary>
        /// Gets the type of the tag.
        /// </summary>
        /// <value>The type of the tag.</value>
        public CipDataType TagType { get; private set; }

        /// <summary>
        /// Gets the bit names.
        /// </summary>
        /// <value>The bit names.</value>
        public ICollection<string> BitNames { get; private set; }

        /// <summary>
        /// Gets the datalink.
        /// </summary>
        /// <value>The datalink.</value>
        public IStdDriveDatalinkValue Datalink { get; private set; }

        #endregion
    }
}
