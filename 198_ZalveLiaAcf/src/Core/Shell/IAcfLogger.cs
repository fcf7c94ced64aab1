/*
 * Declares a logging contract: a general Write that takes a kind plus an optional source type and
 * exception, and shortcuts for each level.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using ZalveLia.Acf.Core.Authoring;
    using System;

    public interface IAcfLogger : IAcfPart
    {
        void Write(string message, AcfLoggerKind logKind);
        void Write(string message, AcfLoggerKind logKind, Exception exception);
        void Write(string message, AcfLoggerKind logKind, Type objectType);
        void Write(string message, AcfLoggerKind logKind, Type objectType, Exception exception);
        /// <summary>
        /// Each level has a Func&lt;string&gt; overload beside the string one, so a caller can pass
        /// the message as a delegate rather than as finished text.
        /// </summary>
        void WriteDebug(Func<string> message);
        void WriteDebug(string message);
        void WriteError(Func<string> message);
        void WriteError(string message);
        void WriteFatal(Func<string> message);
        void WriteFatal(string message);
        void WriteInfo(Func<string> message);
        void WriteInfo(string message);
        void WriteWarn(Func<string> message);
        void WriteWarn(string message);
    }
}
