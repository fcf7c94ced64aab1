using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Message report interface class.
    /// </summary>
    public interface IMessageReporter
    {
        /// <summary>
        /// Reports Message
        /// </summary>
        /// <param name="title">title</param>
        /// <param name="msgs">messages</param>
        void Report(string title, IEnumerable<OutputMessage> msgs);

        /// <summary>
        /// Reports Message
        /// </summary>
        /// <param name="titile">title</param>
        /// <param name="msg">message</param>
        /// <param name="type">message type</param>
        void Report(string titile, string msg, MessageType type);

        /// <summary>
        /// Clears the dock window
        /// </summary>
        /// <param name="title">title</param>
        void ClearWindow(string title);
    }

    /// <summary>
    /// Message type
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// These members take the implicit values 0 to 3 in this order. Reordering them changes the
        /// stored numbers, and OutputMessage.ToString returns a Text message's text with no prefix.
        /// </summary>
        Error, Warning, Information, Text
    }

}
