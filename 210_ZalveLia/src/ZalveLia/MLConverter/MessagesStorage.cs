using System.Collections.Generic;
using ZalveLia.MLConverter.Mapping;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// store the errors and warnings messages.
    /// </summary>
    public class MessagesStorage : IMessagesStorage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesStorage"/> class.
        /// </summary>
        public MessagesStorage()
        {
            // All three lists start empty so callers can add without null checks.
            this.Errors = new List<IResourceAndMessage>();
            this.Warnings = new List<IResourceAndMessage>();
            this.Messages = new List<IResourceAndMessage>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesStorage"/> class.
        /// </summary>
        /// <param name="copyfrom">The copyfrom.</param>
        public MessagesStorage(IMessagesStorage copyfrom)
        {
            // Each list is copied, so later additions to this instance do not reach the source;
            // the message objects themselves are shared.
            this.Errors = (new List<IResourceAndMessage>(copyfrom.Errors));
            this.Warnings = (new List<IResourceAndMessage>(copyfrom.Warnings));
            this.Messages = (new List<IResourceAndMessage>(copyfrom.Messages));
        }

        /// <summary>
        /// Gets all errors.
        /// </summary>
        /// <value>
        /// all errors.
        /// </value>
        public IList<IResourceAndMessage> Errors { get; private set; }

        /// <summary>
        /// Gets or sets the warnings.
        /// </summary>
        /// <value>
        /// The warnings.
        /// </value>
        public IList<IResourceAndMessage> Warnings { get; set; }

        /// <summary>
        /// Gets all messages.
        /// </summary>
        /// <value>
        /// all messages.
        /// </value>
        public IList<IResourceAndMessage> Messages { get; private set; }
    }
}
