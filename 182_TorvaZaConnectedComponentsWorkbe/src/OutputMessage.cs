using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Core.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Output message.
    /// </summary>
    public class OutputMessage
    {
        /// <summary>
        /// Indicates the display message.
        /// </summary>
        private string Text { get; set; }

        /// <summary>
        /// Indicates the message type.
        /// </summary>
        private MessageType Type { get; set; }

        /// <summary>
        /// Parametrized constructor
        /// </summary>
        public OutputMessage(string text,MessageType type)
        {
            Text = text;
            Type = type;
        }

        /// <summary>
        /// ToString() Override method.
        /// </summary>
        public override string ToString()
        {
            // Any value outside the named members makes this return
            // null instead of a string. Callers that print the result must handle null.
            switch (Type)
            {
                case MessageType.Error:
                    // The prefix is a localized resource string, so the text before the colon
                    // changes with the UI culture.
                    return InfoReporterBaseRes.OutPutMsgErrorType + ": " + Text;
                case MessageType.Information:
                    return InfoReporterBaseRes.OutPutMsgInformationType +": " + Text;
                case MessageType.Warning:
                    return InfoReporterBaseRes.OutPutMsgWarningType + ": " + Text;
                case MessageType.Text:
                    return Text;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns message.
        /// </summary>
        /// <returns>message</returns>
        public string GetMessage()
        {
            return Text;
        }

        /// <summary>
        /// Sets message.
        /// </summary>
        /// <param name="Message">Output message.</param>
        public void SetMessage(string Message)
        {
            // This replaces the text in place, so a later ToString call shows the new text under
            // the same type prefix.
            Text = Message;
        }

        /// <summary>
        /// Returns message type.
        /// </summary>
        /// <returns>MessageType</returns>
        public MessageType GetMessageType()
        {
            return Type;
        }
         
        /// <summary>
        /// Sets message type.
        /// </summary>
        /// <param name="type">Message tye.</param>
        public void SetMessageType(MessageType type)
        {
            Type = type;
        }
    }
}
