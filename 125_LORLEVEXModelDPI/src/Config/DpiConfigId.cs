using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// An opaque comparable identifier for locations on a DPI device.
    /// </summary>
    public struct DpiConfigId : IComparable<DpiConfigId>, IEquatable<DpiConfigId>, IComparable
    {
        /// <summary>
        /// Defines the class of a fence line.
        /// </summary>
        public const byte FenceClass = 30;

        /// <summary>
        /// Defines the instance of a fence line.
        /// </summary>
        public const ushort FenceInstance = 0;

        /// <summary>
        /// Defines the attribute of a fence line.
        /// </summary>
        public const byte FenceAttribute = 254;

        /// <summary>
        /// Defines the attribute of the end of a fence line.
        /// </summary>
        public const byte FenceEndAttribute = 255;

        /// <summary>
        /// The default struct value 0-0-0 is used by GetConfigBlockBytes to mean that there is no
        /// previous location.
        /// </summary>
        private byte m_classNumber;
        private ushort m_instanceNumber;
        private byte m_attributeNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigId"/> struct.
        /// </summary>
        /// <param name="classNumber">Defines the class of a fence line.</param>
        /// <param name="instanceNumber">Defines the instance of a fence line.</param>
        /// <param name="attributeNumber">Defines the attribute of a fence line.</param>
        public DpiConfigId(byte classNumber, ushort instanceNumber, byte attributeNumber)
        {
            m_classNumber = classNumber;
            m_instanceNumber = instanceNumber;
            m_attributeNumber = attributeNumber;
        }

        /// <summary>
        /// Gets a new instance of this class from a <see cref="DpiMessage"/> that points to the
        /// location in a DPI device that the message refers to.
        /// </summary>
        /// <param name="message">The message to take the location from.</param>
        public static explicit operator DpiConfigId(DpiMessage message)
            => new DpiConfigId(message.ClassNumber, message.InstanceNumber, message.AttributeNumber);

        #region Properties

        /// <summary>
        /// Gets or sets the class of a fence line.
        /// </summary>
        public byte ClassNumber
        {
            [DebuggerStepThrough]
            get => m_classNumber;
            [DebuggerStepThrough]
            set => m_classNumber = value;
        }

        /// <summary>
        /// Gets or sets the instance of a fence line.
        /// </summary>
        public ushort InstanceNumber
        {
            [DebuggerStepThrough]
            get => m_instanceNumber;
            [DebuggerStepThrough]
            set => m_instanceNumber = value;
        }

        /// <summary>
        /// Gets or sets the attribute of a fence line.
        /// </summary>
        public byte AttributeNumber
        {
            [DebuggerStepThrough]
            get => m_attributeNumber;
            [DebuggerStepThrough]
            set => m_attributeNumber = value;
        }

        #endregion Properties

        /// <summary>
        /// Compares the current DPI configuration location to another, to test for ordering within the file.
        /// </summary>
        /// <param name="other">Another DPI configuration location to compare to this one.</param>
        public int CompareTo(DpiConfigId other)
        {
            // Ordering is by class, then attribute, then instance, so consecutive instances of one
            // attribute sit next to each other. That adjacency is what lets IsNextInstance
            // compress their entries.
            if (ClassNumber != other.ClassNumber)
            {
                return ClassNumber.CompareTo(other.ClassNumber);
            }
            if (AttributeNumber != other.AttributeNumber)
            {
                return AttributeNumber.CompareTo(other.AttributeNumber);
            }
            return InstanceNumber.CompareTo(other.InstanceNumber);
        }

        /// <summary>
        /// Compares the current DPI configuration location to another, to test for ordering within the file.
        /// </summary>
        /// <param name="obj">The other object</param>
        public int CompareTo(object obj)
        {
            if (obj is DpiConfigId id)
            {
                return CompareTo(id);
            }
            // Any non-DpiConfigId, including null, sorts before this instance.
            return -1;
        }

        /// <summary>
        /// Indicates whether this fence incrases by one instance from the supplied fence.
        /// </summary>
        /// <param name="previous">The fence that came before</param>
        public bool IsNextInstance(DpiConfigId previous) => ClassNumber == previous.ClassNumber
                    && InstanceNumber == (uint)(previous.InstanceNumber + 1)
                    && AttributeNumber == previous.AttributeNumber;

        /// <summary>
        /// Gets the byte representation of this fence in a configuration file.
        /// </summary>
        /// <param name="previousId">The previous fence to copmare to.</param>
        public List<byte> GetConfigBlockBytes(DpiConfigId previousId)
        {
            // A piece that follows on from the previous instance writes no location at all; a
            // reader has to infer it by adding one to the previous instance.
            if (this.IsNextInstance(previousId))
            {
                return new List<byte>();
            }
            var bytes = new List<byte>(12);
            // The separator 0 is left out only when the previous ID is the default 0-0-0, which
            // means the first entry in a block. Every later full location is 5 bytes: 0, class,
            // 2-byte instance, attribute.
            if (!previousId.Equals(new DpiConfigId())) // This is not default
            {
                bytes.Add(0);
            }
            bytes.Add(ClassNumber);
            // The instance is written in the machine's byte order through BitConverter.
            bytes.AddRange(BitConverter.GetBytes(InstanceNumber));
            bytes.Add(AttributeNumber);
            return bytes;
        }

        /// <summary>
        /// Returns a <see cref="string" /> that describes this instance
        /// </summary>
        /// <returns>A <see cref="string"/> that describes this instance</returns>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}",
            ClassNumber, InstanceNumber, AttributeNumber);

        /// <summary>
        /// Supplies an equality comparer.
        /// </summary>
        public static bool operator ==(DpiConfigId first, DpiConfigId second) => first.Equals(second);

        /// <summary>
        /// Supplies an inequality comparer.
        /// </summary>
        public static bool operator !=(DpiConfigId first, DpiConfigId second) => !first.Equals(second);

        /// <summary>
        /// Tests whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">An object to test for equality.</param>
        public override bool Equals(object obj)
        {
            // Equals checks the exact runtime type, so a boxed value of another type, or null, is
            // never equal.
            if (obj.IsNull() || GetType() != obj.GetType())
            {
                return false;
            }
            return Equals((DpiConfigId)obj);
        }

        /// <summary>
        /// Gets a hashcode for this instance
        /// </summary>
        public override int GetHashCode() => IntHashAlgorithm.GetHashCode(ClassNumber, InstanceNumber, AttributeNumber);

        /// <summary>
        /// Tests whether this instance is equal to another object.
        /// </summary>
        /// <param name="other">Another instance of this type to directly compare..</param>
        public bool Equals(DpiConfigId other) => ClassNumber == other.ClassNumber && InstanceNumber == other.InstanceNumber
                && AttributeNumber == other.AttributeNumber;
    }
}
