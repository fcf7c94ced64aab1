namespace LORLEVEX.Utilities.Message
{
    #region ========================== Using directives ==========================

    using System.Globalization;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;

    #endregion

    /// <summary>
    /// Message Helper class
    /// </summary>
    public static class MessageHelper
    {
        #region Public methods

        /// <summary>
        /// Appends the original message to log.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="message">The message.</param>
        /// <param name="sourceLineNumber">The source line number.</param>
        /// <param name="sourceFilePath">The source file path.</param>
        /// <param name="memberName">Name of the member.</param>
        public static Result AppendOriginalMessageToLog(
            this Result result,
            OnlineMessage message,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = "")
        {
            // Only error results get the request appended; on success nothing is rendered, and the
            // same instance is returned either way so calls can be chained.
            if (result.IsError())
            {
                var logBuilder = new StringBuilder();
                // The writer shares logBuilder and puts a tab after each newline, so every line
                // the renderer writes is indented under the "Original Message:" heading.
                var logWriter = new StringWriter(logBuilder, CultureInfo.InvariantCulture) { NewLine = System.Environment.NewLine + "\t" };

                // The heading is written straight to the builder, before the render, so it lands
                // first and without the tab indent.
                logBuilder.AppendLine("Original Message:");
                LORLEVEX.Utilities.Message.Logger.Instance.Render(message, logWriter);

                // The caller attributes are filled in at the call site, so the log entry names the
                // code that called this extension, not this helper.
                result.AppendLog(logBuilder.ToString(), sourceLineNumber, sourceFilePath, memberName);
            }

            return result;
        }

        /// <summary>
        /// Appends the original message to log.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response">The result.</param>
        /// <param name="message">The message.</param>
        /// <param name="sourceLineNumber">The source line number.</param>
        /// <param name="sourceFilePath">The source file path.</param>
        /// <param name="memberName">Name of the member.</param>
        public static Response<T> AppendOriginalMessageToLog<T>(
            this Response<T> response,
            OnlineMessage message,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = "")
        {
            // Same rule as the Result overload: only an error Result is annotated, and the
            // Response is returned unchanged for chaining.
            if (response.Result.IsError())
            {
                var logBuilder = new StringBuilder();
                // The newline with a trailing tab indents each rendered line under the heading.
                var logWriter = new StringWriter(logBuilder, CultureInfo.InvariantCulture) { NewLine = System.Environment.NewLine + "\t" };

                logBuilder.AppendLine("Original Message:");
                LORLEVEX.Utilities.Message.Logger.Instance.Render(message, logWriter);

                response.Result.AppendLog(logBuilder.ToString(), sourceLineNumber, sourceFilePath, memberName);
            }

            return response;
        }
        #endregion
    }
}
