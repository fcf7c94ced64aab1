/*
 * Message that carries a Result; without explicit buttons it offers Retry (default), Ignore and
 * Cancel. Neither constructor sets Question.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    [DebuggerStepThrough]
    public class ErrorMessage : BasicMessage
    {
        public Result Error { get; set; }
        public String Question { get; set; }

        public ErrorMessage(Result result) : base(MessageInputButtonData.GetRetryIgnoreCancel())
        {
            Error = result;
        }
        public ErrorMessage(Result result, IEnumerable<MessageInputButtonData> buttons) : base(buttons)
        {
            Error = result;
        }

    }
}
