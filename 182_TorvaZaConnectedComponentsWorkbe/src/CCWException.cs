using System;
using System.Runtime.Serialization;
using System.Text;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <remarks>
    /// A Custom exception class specificly designed for CCW, CCWException class 
    /// inheri form Exception class and offers more 
    /// information(e.g. exception type, exception level)
    /// </remarks>
    [Serializable()]
    public class CCWException : Exception
    {
        /// <summary>
        /// Exception type;
        /// </summary>
        public MessageType Type { get; private set; }

        /// <summary>
        /// Exception level;
        /// </summary>
        public enum ConfigLevel
        {
            //Release Version(default);
            Release = 0, 
            //Debuge version
            Debug = 1 
        }
        /// <summary>
        /// Exception Configuration Level
        /// </summary>
        public ConfigLevel Level { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CCWException() : this(string.Empty, null, MessageType.Warning, 
            ConfigLevel.Release) {}

        /// <summary>
        /// Constructor
        /// </summary>
        public CCWException(string msg) : this(msg, null, MessageType.Warning, 
            ConfigLevel.Release) {}

        /// <summary>
        /// Constructor
        /// </summary>
        public CCWException(string msg, Exception inner) : 
            this(msg, inner, MessageType.Warning, ConfigLevel.Release) {}

        /// <summary>
        /// Constructor
        /// </summary>
        protected CCWException(SerializationInfo info, StreamingContext context)
            : base(info, context) {}

        /// <summary>
        /// Constructor
        /// </summary>
        public CCWException(string msg, Exception inner, MessageType type,
            ConfigLevel level)  : base(msg, inner)
        {
             // Type and Level are set only here. The three shorter public constructors forward to
             // this one with Warning and Release, so an exception built without them always
             // carries those defaults.
             Type = type;
             Level = level;
        }

        /// <summary>
        /// Overrise Message.
        /// </summary>
        public override string Message
        {
            // Every read appends Environment.NewLine to the base message, so the text always ends
            // with a line break. An empty message gives just the newline, and callers that join
            // messages get one line per exception.
            get
            {
                // Type and Level are not included in the text. A reporter has to read them from
                // the properties.
                StringBuilder builder = new StringBuilder();
                builder.Append(base.Message);
                builder.Append(Environment.NewLine);
                return builder.ToString();
            }
        }
    }
}
