using ZalveLia.MLConverter.Mapping;
namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Resource and messages.
    /// </summary>
    public class ResourceAndMessage : IResourceAndMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceAndMessage"/> class.
        /// </summary>
        /// <param name="strResource">The string resource.</param>
        /// <param name="message">The message.</param>
        public ResourceAndMessage(string strResource, string message)
        {
            // Both values are stored as given; no check for null or empty is made.
            this.ResourceName = strResource;
            this.Message = message;
        }

        /// <summary>
        /// Gets or sets the name of the resource.
        /// </summary>
        /// <value>
        /// The name of the resource.
        /// </value>
        public string ResourceName { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }
    }
}
