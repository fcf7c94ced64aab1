/*
 * Exception for data that cannot be read as expected; because it derives from IOException,
 * handlers that catch IOException also catch it.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace ZalveLia.Acf.Core.Authoring
{
    public class AcfInvalidDataException : IOException
    {
        public AcfInvalidDataException(string message) : base(message) { }
        public AcfInvalidDataException() { }
        public AcfInvalidDataException(string message, Exception innerException) : base(message, innerException) { }
        protected AcfInvalidDataException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// The thrower sets these public fields after construction; no constructor fills them, so
        /// they start as false or null.
        /// </summary>
        public bool CanRecover;
        public Action<FileInfo> Recover;
        public string CurrentVersion;
        public string ExpectedVersion;
    }
}
