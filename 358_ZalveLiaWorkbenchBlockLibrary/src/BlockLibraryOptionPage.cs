using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using ZalveLia.Workbench.Controls.BlockLibrary;

namespace ZalveLia.Workbench.BlockLibrary
{
    [Guid("59219A58-2B2D-46F9-8B67-258EF1ED1E79")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true), CLSCompliant(false)]
    public class BlockLibraryOptionPage : DialogPage
    {

        [Description("Controls the display mode of the Block Library on startup.")]
        [DisplayName("Display Mode")]
        public BlockLibraryDisplayMode DisplayMode { get; set; }

        public BlockLibraryOptionPage()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Set all properties in the page with some default value.
        /// </summary>
        void SetDefaultValues()
        {
            DisplayMode = default(BlockLibraryDisplayMode);
        }

        /// <summary>
        /// Update all option values for the singleton Block library settings manager.
        /// </summary>
        void UpdateSettingsSingleton()
        {
            BlockLibrarySettings settings = BlockLibrarySettings.Settings;
            if (settings.DisplayMode != DisplayMode)
            {
                settings.DisplayMode = DisplayMode;
            }
        }

        /// <summary>
        /// Overrides the base class implementation in order to update the block library settings manager singleton.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnApply(PageApplyEventArgs e)
        {
            UpdateSettingsSingleton();
            base.OnApply(e);
        }

        public override void LoadSettingsFromStorage()
        {
            base.LoadSettingsFromStorage();
            UpdateSettingsSingleton();
        }

        public override void LoadSettingsFromXml(IVsSettingsReader reader)
        {
            base.LoadSettingsFromXml(reader);
            UpdateSettingsSingleton();
        }

    }

    [System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("RA.VSCTCodeGenerator.VSCTCodeGenerator", "1.0.0.0")]
    public class BlockLibraryVsx
    {
        public const string GuidBlockLibraryPkgString = "b89b9cb9-d98e-4cab-a707-9351b7dbbc81";
        public const string GuidBlockLibraryCmdSetString = "f7e77441-beb4-479b-958a-228c26c02568";
        public const string GuidImagesString = "ee2674c5-fa19-4070-90f0-702db0c73991";

        public static readonly System.Guid GuidBlockLibraryPkg = new System.Guid(GuidBlockLibraryPkgString);
        public static readonly System.Guid GuidBlockLibraryCmdSet = new System.Guid(GuidBlockLibraryCmdSetString);
        public static readonly System.Guid GuidImages = new System.Guid(GuidImagesString);

        public const int CmdidBlockLibrary = 0x101;

        public const int BmpPic1 = 0x0001;
    }

}
