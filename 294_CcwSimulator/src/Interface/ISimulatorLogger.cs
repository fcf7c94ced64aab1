/*
 * Logging contract with five levels, Debug, Info, Warn, Error and Fatal, each as a method taking
 * an object message and a Format variant taking a format string and params arguments.
 */
namespace Ccw.Simulator.Interface
{
	public interface ISimulatorLogger
	{
		void Debug(object message);

		void DebugFormat(string format, params object[] args);

		void Error(object message);

		void ErrorFormat(string format, params object[] args);

		void Fatal(object message);

		void FatalFormat(string format, params object[] args);

		void Info(object message);

		void InfoFormat(string format, params object[] args);

		void Warn(object message);

		void WarnFormat(string format, params object[] args);
	}
}
