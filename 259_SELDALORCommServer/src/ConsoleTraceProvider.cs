 /*
  * Writes trace messages to a supplied TextWriter, one line each, as the local long time, the
  * message type name and the text separated by spaces. The three typed writers all pass through
  * WriteMessage.
  */
 using System;
using System.IO;

using SELDALOR.PipeBase;

namespace SELDALOR.CommServer
{
    internal partial class ConsoleTraceProvider : ITraceProvider
    {
        private TextWriter Output;

        public ConsoleTraceProvider(TextWriter output)
        {
            Output = output;
        }

        /// <summary>
        /// Lines already written to the console stay; there is nothing to clear.
        /// </summary>
        public void Clear()
        {
        }

        public void WriteInfo(string info)
        {
            WriteMessage(MessageType.Info, info);
        }

        public void WriteWarning(string warning)
        {
            WriteMessage(MessageType.Warning, warning);
        }

        public void WriteError(string error)
        {
            WriteMessage(MessageType.Error, error);
        }

        public void WriteMessage(MessageType type, string message)
        {
            // The time is taken when the line is written, so an Info message reads as the current
            // time, then Info, then the text.
            Output.WriteLine(string.Format("{0} {1} {2}", DateTime.Now.ToLongTimeString(), type.ToString(), message));
        }
    }
}
