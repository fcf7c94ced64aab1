using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ZalveLia.Workbench.Core
{
    /// <summary>
    /// Represents errors that occur when executing a WB command.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class WbCommandExecutionException : InvalidOperationException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WbCommandExecutionException"/> class.
        /// </summary>
        public WbCommandExecutionException()
            : base("WbCommandExecutionException") { }

        /// <summary>
        /// Initializes a new instance of the <see cref="WbCommandExecutionException"/> class using the specified message and command name.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="commandName">The name of the command.</param>
        public WbCommandExecutionException(string message, string commandName)
            : base(message)
        {
            // CommandName is set only by the constructors; the parameterless one leaves it null.
            this.CommandName = commandName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WbCommandExecutionException"/> class using the specified message, command name and the exception that caused this exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="commandName">The name of the command.</param>
        /// <param name="innerException">The exception that caused this exception.</param>
        public WbCommandExecutionException(string message, string commandName, Exception innerException)
            : base(message, innerException)
        {
            this.CommandName = commandName;
        }
        #endregion

        #region Public Properities
        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string CommandName { get; private set; }
        #endregion

        #region Methods override
        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"></see> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"></see> that contains contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The name is written under the key "CommandName"; the class has no serialization
            // constructor that reads it back, so a deserialised instance gets no CommandName
            // restored from this value.
            info.AddValue("CommandName", this.CommandName);
        }
        #endregion
    }
}
