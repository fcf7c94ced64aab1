using System;

using NORSAREX.Base;


namespace NORSAREX.Device.DataManager
{
    /// <summary>
    /// Utilities for ConfigObjectKey
    /// </summary>
    public static class ConfigObjectKeyHelper
    {
        #region Constants

        /// <summary>
        /// The length of major revision string 2 chars
        /// </summary>
        private const int MajorRevisionLength = 2;

        /// <summary>
        /// The length of minor variable string 2 chars
        /// </summary>
        private const int MinorRevisionLength = 2;

        /// <summary>
        /// The length of revision string 4 chars
        /// </summary>
        private const int RevisionLength = 4;

        /// <summary>
        /// The length of class code string 4 chars
        /// </summary>
        private const int ClassCodeLength = 4;

        /// <summary>
        /// The length of instanceId string 4 chars
        /// </summary>
        private const int InstanceIdLength = 4;

        /// <summary>
        /// Add hex decimal id before the value
        /// </summary>
        private const string HexPrefix = "0x";

        #endregion

        #region Major and Minor Revision

        /// <summary>
        /// Splits the trailing four characters of the key into a two-character major and a
        /// two-character minor revision, each read as hex. A key ending in "0102" gives major 1 and
        /// minor 2.
        /// </summary>
        public static void GetRevision(string objectKey, out UInt16 majorRevision, out UInt16 minorRevision)
        {
            // Check if objectKey is empty, length shorter than revision
            if (String.IsNullOrWhiteSpace(objectKey))
            {
                // Null, empty and all-whitespace keys are all reported as a null argument.
                throw new ArgumentNullException("objectKey");
            }
            // Only the last four characters are read, so a key of exactly four characters is
            // accepted.
            if (objectKey.Length < RevisionLength)
            {
                throw new LcException(typeof(ConfigObjectKeyHelper).ToString(),
                                    String.Format("The length of the configure object key is '{0}' which " +
                                                    "is shorter than '{1}'", objectKey.Length, RevisionLength));
            }

            string revision = objectKey.GetLast(RevisionLength);
            // The "0x" prefix makes ConvertUtil read the digits as hex rather than decimal.
            string majorRevisionString = HexPrefix + revision.Substring(0, MajorRevisionLength);
            string minorRevisionString = HexPrefix + revision.GetLast(MinorRevisionLength);

            ConvertUtil.StringToNumber(majorRevisionString, out majorRevision);
            ConvertUtil.StringToNumber(minorRevisionString, out minorRevision);
        }
        #endregion

        #region Class Code and Instance Id

        /// <summary>
        /// Reads the first four characters of the key as a hex class code and the next four as a
        /// hex instance id. A key starting "00040001" gives class code 4 and instance id 1.
        /// </summary>
        public static void GetClassCodeAndInstanceId(string objectKey, out UInt16 classCode,
                                                            out UInt16 instanceId)
        {
            // Check if objectKey is empty, length shorter than classCode plus instanceId
            if (String.IsNullOrWhiteSpace(objectKey))
            {
                throw new ArgumentNullException("objectKey");
            }
            // At least eight characters are needed for both fields; anything after them is ignored
            // here.
            if (objectKey.Length < ClassCodeLength + InstanceIdLength)
            {
                throw new LcException(typeof(ConfigObjectKeyHelper).ToString(),
                                    String.Format("The length of the configure object key is '{0}' which " +
                                    "is shorter than '{1}'", objectKey.Length, ClassCodeLength + InstanceIdLength));
            }

            string classCodeString = HexPrefix + objectKey.Substring(0, ClassCodeLength);
            // The instance id starts right after the class code, at offset 4.
            string instanceIdString = HexPrefix + objectKey.Substring(ClassCodeLength, InstanceIdLength);

            ConvertUtil.StringToNumber(classCodeString, out classCode);
            ConvertUtil.StringToNumber(instanceIdString, out instanceId);
        }
        #endregion
    }
}
