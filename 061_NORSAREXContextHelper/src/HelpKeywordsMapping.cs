namespace NORSAREX.ContextHelper
{
    using System.Collections.Generic;
    using NORSAREX.Enums;

    /// <summary>
    /// This class contains the Help keyword.
    /// </summary>
    public static class HelpKeywordsMapping
    {
        /// <summary>
        /// Help keyword for LC Safety Light Curtain Code Editor.
        /// </summary>
        public const string SafetyLightCurtain = "450L_SafetyLightCurtain";

        /// <summary>
        /// Help keyword for General page
        /// </summary>
        public const string GeneralPage = "450L_GeneralPage";

        /// <summary>
        /// Help keyword for Hardware page
        /// </summary>
        public const string HardwarePage = "450L_HardwarePage";

        /// <summary>
        /// Help keyword for Hardware DIP Switch page
        /// </summary>
        public const string DipSwitchPage = "450L_HardwareDIPSwitchPage";

        /// <summary>
        /// Help keyword for USB page
        /// </summary>
        public const string UsbPage = "450L_USBPage";

        /// <summary>
        /// Help keyword for Diagnose window
        /// </summary>
        public const string DiagnoseWindow = "450L_DiagnoseWindow";

        /// <summary>
        /// Help keyword for Device workspace
        /// </summary>
        public const string DeviceWorkspace = "450L_WorkspaceWindow";

        /// <summary>
        /// Help keyword for Revision Selection
        /// </summary>
        public const string RevisionSelection = "Coll_RACD_acf.ctrlcfg_CCW.controller_revision_selector";

        /// <summary>
        /// The dictionary to store the help keyword for the toolbar of Devices and ports tool window and LC device.
        /// </summary>
        public static Dictionary<HelpEnum, string> GuidKeywordsMappingDict = new Dictionary<HelpEnum, string>
        {
            { HelpEnum.LightCurtainSafety, SafetyLightCurtain },
            { HelpEnum.InformationConfiguration, GeneralPage },
            { HelpEnum.UsbConfiguration, UsbPage },
            { HelpEnum.HardWareConfiguration, HardwarePage },
            { HelpEnum.DipSwitchConfiguration, DipSwitchPage },
            { HelpEnum.Diagnose, DiagnoseWindow },
            { HelpEnum.DeviceWorkspace, DeviceWorkspace },
            { HelpEnum.DeviceManager, RevisionSelection },
        };
    }
}
