// Stand-in for the diagnostics log's COM interop (FenlevioSoftware.FactoryTalk.Diagnostics.PIA): the
// log manager, its logs and log items. The diagnostics service is not rebuilt: a log made here writes
// each item it is given to System.Diagnostics.Trace as "severity: message". Only the members that
// the firewall utility calls are here; their layout is this stand-in's own.
using System;
using System.Diagnostics;

namespace FenlevioSoftware.FactoryTalk.Diagnostics.PIA
{
    public enum RNADiagSeverity
    {
        RNADSF_ERROR = 1,
        RNADSF_WARNING = 2,
        RNADSF_INFORMATION = 4,
        RNADSF_AUDIT = 8,
    }

    [Flags]
    public enum RNADiagAudience
    {
        RNADAF_OPERATOR = 1,
        RNADAF_ENGINEER = 2,
        RNADAF_SECURE = 4,
        RNADAF_LOCAL_USER = 8,
        RNADAF_LOCAL_ADMIN = 16,
        RNADAF_EVERYONE = 32,
    }

    public class RNADiagnosticLogItem
    {
        public DateTime Time { get; set; }
        public RNADiagSeverity Severity { get; set; }
        public RNADiagAudience Audience { get; set; }
        public string Message { get; set; }
    }

    public interface IRNADiagnosticLog
    {
        string Title { get; }
    }

    public interface IRNADiagnosticLogEx : IRNADiagnosticLog
    {
        void BuildItemEx(ref DateTime time, object area, RNADiagSeverity severity, RNADiagAudience audience, int messageId,
            string message, ref object[] args, object location, object user, ref RNADiagnosticLogItem item);

        void LogThisItemEx(RNADiagnosticLogItem item, bool wait, uint flags);
    }

    public class RNADiagnosticLogMgrClass
    {
        public void CreateRNADiagnosticLog(object provider, string title, ref IRNADiagnosticLog log)
        {
            log = new TraceLog(title);
        }

        private class TraceLog : IRNADiagnosticLogEx
        {
            public TraceLog(string title) { this.Title = title; }

            public string Title { get; private set; }

            public void BuildItemEx(ref DateTime time, object area, RNADiagSeverity severity, RNADiagAudience audience, int messageId,
                string message, ref object[] args, object location, object user, ref RNADiagnosticLogItem item)
            {
                item = new RNADiagnosticLogItem { Time = time, Severity = severity, Audience = audience, Message = message };
            }

            public void LogThisItemEx(RNADiagnosticLogItem item, bool wait, uint flags)
            {
                Trace.WriteLine(string.Format("{0}: {1}", item.Severity, item.Message), this.Title);
            }
        }
    }
}
