/*
 * Package and command-set GUID strings for the about box, with the command-set one also parsed
 * into a Guid.
 */
using System;
namespace SELDALOR.AboutBox
{
    static class GuidList
    {
        public const string guidAboutBoxPkgString = "cb70bbde-d4f5-49d1-ae56-43a8bca97b58";
        public const string guidAboutBoxCmdSetString = "aefef3b7-2140-4ab4-8bfb-1ce2685d32f8";

        public static readonly Guid guidAboutBoxCmdSet = new Guid(guidAboutBoxCmdSetString);
    };
}
