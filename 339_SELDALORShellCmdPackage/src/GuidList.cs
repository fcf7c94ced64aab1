/*
 * Central table of the GUIDs that name this package, its command sets and several tool windows.
 * Each value is kept as a string constant, which can appear in attribute arguments, and most
 * command sets also get a Guid field parsed from that string. Each Guid field is built from the
 * constant beside it when the class is first touched, so the two forms of a command set always
 * hold the same value. The package GUID and the tool window GUIDs exist here only as strings.
 */
using System;

namespace SELDALOR.Shell.CmdPackage
{
    // This file needs to be identical in all CCW packages because we use
    // the same VSCT file for some menus across packages.
    public static class GuidList
    {
        /// <summary>
        /// Public const strings are copied into any code that references them when that code is
        /// built, so changing a value here also means rebuilding those callers.
        /// </summary>
        public const string guidCCW_Shell_CmdPackagePkgString = "86626be4-666a-4d75-9aef-ca04d82b3c61";
        public const string guidCCW_Shell_FileMenuCmdSetString = "a77689f4-8948-4aee-bda7-8ed6ec625fac";
        /// <summary>
        /// Guid parsing ignores the case of hex digits, so the mixed-case tail of this value parses
        /// the same as an all-lowercase one.
        /// </summary>
        public const string guidCCW_Shell_FileRecentProjectsCmdSetString = "218210f7-9410-4770-a3c4-16a49C525ad0";
        public const string guidCCW_Shell_FileSaveCmdSetString = "cece3a33-3e73-4318-91b2-9460db172291";
        public const string guidCCW_Shell_FileImportExportCmdSetString = "ABDD2A2C-494E-4535-BAD8-A2513688545B";
        public const string guidCCW_Shell_StandardToolbarCmdSetString = "5207eb40-35b7-4b4b-be26-809eafe9522d";
        public const string guidCCW_Shell_ReleaseNotesCmdSetString = "1c76478e-8c50-4548-b922-4a2466e34de3";
        public const string guidCCW_Shell_ToolkitSampleCmdSetString = "FB4AEED2-4501-4e9f-83F3-F53D64A5C858";
        public const string guidCCW_Shell_SampleCodeCMDSetString = "08BBB1FA-7C91-486B-A6E2-9BF95B6BFAEA";
        public const string guidCCW_Shell_HelpSupportCmdSetString = "E6F1933B-88F1-4da4-AB0A-99565F1B0631";
        public const string guidCCW_Shell_SubmitQuestionCmdSetString = "D032B4C1-06BF-4bfe-AE00-BE77B700170A";
        public const string guidCCW_Shell_CommunicationsCmdSetString = "0DAC6869-A5E1-4D73-B214-CF220A01F666";
        public const string guidCCW_Shell_DeviceNetNodeCommissioningCmdString = "82d3a326-43aa-4cf3-ab94-2da55b94d35e";
        public const string guidCCW_Shell_ModuleProfileToolCmdSetString = "e8a79ebf-9882-43dc-8685-df63fda22f95";
        public const string guidCCW_Shell_SdCardUtilityCmdSetString = "7fce8ce2-f449-4797-aa51-1b5468d9ca05";
        public const string GuidCCW_Shell_ViewGlobalPanesCmdSetString             = "690D92F2-F48A-4BA7-9FA6-4A5D9A670914";
        /// <summary>
        /// These four strings are kept private, so other code can reach their values only through
        /// the Guid fields built from them below.
        /// </summary>
        private const string GuidProjectVersionControlCmdSetString                = "778D65CF-9DB0-46EE-B1FB-7CB0347B6737";
        private const string GuidImportExportCmdSetString                         = "842FE10E-EDA6-4968-B93E-64E151AB1978";
        private const string GuidTargetExecutionCmdSetString                      = "827ABD9B-ACBC-4D4F-935F-8CAF96EB6B9C";
        private const string GuidControllerDeviceMenuCmdSetString                 = "39D28AF3-E975-4B34-BBE0-7F6FB0E9149A";

        /// <summary>
        /// Tool window identifiers are written with braces. The Guid constructor accepts both the
        /// braced and the bare form, so either style parses to the same value if one of these is
        /// ever wrapped in a Guid.
        /// </summary>
        public const string guidMicro800WindowString = "{78188AE3-316D-4A6B-8AD1-D985B7B8D0ED}";
        public const string guidZalveLiaPouWindowString = "{6B932C85-608F-452E-A7AB-3ABF6FA93225}";
        public const string guidPVCScreenWindowString = "{3A1CA32A-9CF9-4054-AACC-9D4D6CE28112}";
        public const string guidProjectOrganizerWindowString = "{e8c766a4-a108-45ba-9eef-d893af7d438f}";
        public const string guidDeviceToolboxWindowString = "{FAB60FFE-85D2-458A-A6F1-4AE737557552}";
        public const string guidDriverWindowString = "{66780A77-D546-4D49-A28C-7BDEE75C0FD4}";
        public const string guidDiagnsticsToolWindowString = "{7B6A0CAF-5DD6-4449-AE6D-254F60964770}";

        /// <summary>
        /// Each static readonly field is parsed from its string when GuidList is first initialized.
        /// A malformed string would throw during that initialization, and that makes every Guid
        /// field of the class unusable, not just the bad one.
        /// </summary>
        public static readonly Guid guidCCW_Shell_FileMenuCmdSet = new Guid(guidCCW_Shell_FileMenuCmdSetString);
        public static readonly Guid guidCCW_Shell_FileRecentProjectsCmdSet = new Guid(guidCCW_Shell_FileRecentProjectsCmdSetString);
        public static readonly Guid guidCCW_Shell_FileSaveCmdSet = new Guid(guidCCW_Shell_FileSaveCmdSetString);
        public static readonly Guid guidCCW_Shell_FileImportExportCmdSet = new Guid(guidCCW_Shell_FileImportExportCmdSetString);
        public static readonly Guid guidCCW_Shell_StandardToolbarCmdSet = new Guid(guidCCW_Shell_StandardToolbarCmdSetString);
        public static readonly Guid guidCCW_Shell_ReleaseNotesCmdSet = new Guid(guidCCW_Shell_ReleaseNotesCmdSetString);
        public static readonly Guid guidCCW_Shell_ToolkitSampleCmdSet = new Guid(guidCCW_Shell_ToolkitSampleCmdSetString);
        public static readonly Guid guidCCW_Shell_SampleCodeCMDSet = new Guid(guidCCW_Shell_SampleCodeCMDSetString);
        public static readonly Guid guidCCW_Shell_HelpSupportCmdSet = new Guid(guidCCW_Shell_HelpSupportCmdSetString);
        public static readonly Guid guidCCW_Shell_SubmitQuestionCmdSet = new Guid(guidCCW_Shell_SubmitQuestionCmdSetString);
        public static readonly Guid guidCCW_Shell_CommunicationsCmdSet = new Guid(guidCCW_Shell_CommunicationsCmdSetString);
        /// <summary>
        /// Built from the constant whose name ends in CmdString rather than CmdSetString, so a
        /// search by the usual suffix will miss its source string.
        /// </summary>
        public static readonly Guid guidCCW_Shell_DeviceNetNodeCommissioningCmdSet = new Guid(guidCCW_Shell_DeviceNetNodeCommissioningCmdString);
        public static readonly Guid guidCCW_Shell_ModuleProfileToolCmdSet = new Guid(guidCCW_Shell_ModuleProfileToolCmdSetString);
        public static readonly Guid guidCCW_Shell_SdCardUtilityCmdSet = new Guid(guidCCW_Shell_SdCardUtilityCmdSetString);
        public static readonly Guid guidCCW_Shell_ViewGlobalPanesCmdSet          = new Guid(GuidCCW_Shell_ViewGlobalPanesCmdSetString);
        public static readonly Guid GuidProjectVersionControlCmdSet              = new Guid(GuidProjectVersionControlCmdSetString);
        public static readonly Guid GuidImportExportCmdSet                       = new Guid(GuidImportExportCmdSetString);
        public static readonly Guid GuidTargetExecutionCmdSet                    = new Guid(GuidTargetExecutionCmdSetString);
        public static readonly Guid GuidControllerDeviceMenuCmdSet               = new Guid(GuidControllerDeviceMenuCmdSetString);
    };
}
