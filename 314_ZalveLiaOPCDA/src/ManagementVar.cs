/*
 * Names of the per-resource diagnostics and safety management variables. CcwLoader adds variables
 * under the same literal text, so a change here must be matched there for the names to stay equal.
 */
namespace ZalveLia.OPC.DA
{
    public class ManagementVar
    {
        public const string CommAverageTime = "request-response AVG (ms)";
        public const string CommMaxTime = "request-response MAX (ms)";
        public const string CommMinTime = "request-response MIN(ms)";
        public const string CommNumber = "total etcp messages / minutes";
        public const string ForceTransition = "FORCE TRANSITION";
        public const string RequestNumber = "Scheduled reads / minutes";
        public const string RequestNumberPending = "Scheduled reads pending";
        public const string ScheduledOthersRequestsPending = "Scheduled others requests pending";
    }
}
