namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// This class is used to do dependency injection of a trace device. 
    /// The coupling via the interface is all that is required to
    /// use trace 
    /// 
    public interface ITrace
    {
        ///
        /// Write the message to the trace system
        /// 
        /// trace message
        void Trace(string message);

        ///
        /// Format the message with optional args, and then write the message to 
        /// the trace system
        /// 
        /// format string
        /// message parms
        void Trace(string format, params object[] parms);
    }

}
