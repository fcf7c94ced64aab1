/*
 * Package and command-set GUIDs; the package string registers the package, and the parsed
 * command-set Guid identifies the print menu command.
 */
using System;

namespace ZalveLia.Workbench.DocumentGenerator
{
    static class GuidList
    {
        public const string guidZalveLia_DocumentGeneratorPkgString = "1b2a8f63-9fb8-4dd9-9315-b965cda2ace9";
        public const string guidZalveLia_DocumentGeneratorCmdSetString = "fc05d1ed-0cfc-4de4-ac2c-541e92fcf834";

        /// <summary>
        /// Parsed once when the class is initialized; the string constant above is kept for
        /// attributes, which need compile-time constants.
        /// </summary>
        public static readonly Guid guidZalveLia_DocumentGeneratorCmdSet = new Guid(guidZalveLia_DocumentGeneratorCmdSetString);
    };
}
