/*
 * A trace provider with no UI that hands every message, with its type, to Program.Log. Output goes
 * to the log4net logger when one was configured and is dropped otherwise.
 */
using SELDALOR.PipeBase;

namespace SELDALOR.CommServer
{
    partial class DebugTraceProvider : ITraceProvider
    {
        public DebugTraceProvider() { }

        /// <summary>
        /// The log file keeps its lines; there is nothing to clear.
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
            // Program.Log maps Info, Warning and Error onto the matching log4net levels.
            Program.Log(type, message);
        }
    }
}
