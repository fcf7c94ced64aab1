/*
 * Message with a required header, optional body text and image, and a MaxWidth that starts at 425.
 * Constructors without explicit buttons offer OK (default) and Cancel. Every constructor goes
 * through SetUpProperties, which throws on a null or whitespace header before any property is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace LORLEVEX.Utilities
{
    public class ImageStringMessage : BasicMessage
    {
        public String Header { get; set; }
        public String Message { get; set; }
        public Image Image { get; set; }
        public Double MaxWidth { get; set; } = 425;

        public ImageStringMessage(String header, String message) : base(MessageInputButtonData.GetOkCancel())
        {
            SetUpProperties(header, message);
        }

        public ImageStringMessage(String header, String message, IEnumerable<MessageInputButtonData> buttons) : base(buttons)
        {
            SetUpProperties(header, message);
        }

        public ImageStringMessage(String header) : base(MessageInputButtonData.GetOkCancel())
        {
            // The header-only forms store String.Empty as Message, not null.
            SetUpProperties(header, String.Empty);
        }

        public ImageStringMessage(String header, IEnumerable<MessageInputButtonData> buttons) : base(buttons)
        {
            SetUpProperties(header, String.Empty);
        }

        private void SetUpProperties(String header, String message)
        {
            if (header.IsNullOrWhiteSpace())
            {
                // Thrown from the constructor, so no instance is returned with a blank header.
                throw new Exception("The Header (Main Instruction) is required)");
            }
            Header = header;
            Message = message;
        }

    }

}
