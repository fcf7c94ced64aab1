namespace SELDALOR.AutomationInterface.Logger {
    /// <summary>
    /// The logging calls that Automation Interface components make; AILogger writes them through
    /// log4net.
    /// </summary>
    public interface IAILogger {
        void DebugFormat(string format, params object[] args);
        void Error(object message);
        void ErrorFormat(string format, params object[] args);
        void Info(object message);
        void Warn(object message);
        void WarnFormat(string format, params object[] args);
    }
}
