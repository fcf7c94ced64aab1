/*
 * Trace output contract with per-severity write methods, a MessageType-driven WriteMessage, and
 * Clear.
 */
namespace SELDALOR.PipeBase
{
	public interface ITraceProvider
	{
		void WriteInfo(string info);
		void WriteWarning(string warning);
		void WriteError(string error);
        void WriteMessage(MessageType type, string message);
		void Clear();
	}

	public enum MessageType
	{
		Info = 0,
		Warning = 1,
		Error = 2,
	}
}
