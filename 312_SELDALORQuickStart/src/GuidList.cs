/*
 * Holds the identifier strings for the package, its command set and tool window, and the parsed
 * command-set Guid.
 */
using System;

namespace SELDALOR.QuickStart
{
    static class GuidList
    {
        public const string guidRA_CCW_QuickStartPkgString = "b644d684-7f5a-4521-a14b-e50460d9e02b";
        public const string guidRA_CCW_QuickStartCmdSetString = "afad72fa-cb54-443f-8bd0-f829352005a3";
        /// <summary>
        /// Matches the Guid attribute on QuickStartToolWindow.
        /// </summary>
        public const string guidToolWindowPersistanceString = "bfce7296-c0f6-4bf9-90dc-7b2293d4d61a";
        public static readonly Guid guidRA_CCW_QuickStartCmdSet = new Guid(guidRA_CCW_QuickStartCmdSetString);
    };
}
