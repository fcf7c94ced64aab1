using System;
using System.Diagnostics;
using System.Windows.Media;
using Microsoft.VisualStudio.Shell.Interop;

namespace NORSAREX.ShellInterop
{
    /// <summary>
    /// This class is a helper to obtain colors from VS ColorTheme.
    /// </summary>
    public class ShellColorTable
    {
        private readonly Color toolStripContentPanelGradientBegin_;
        private readonly Color toolStripGradientBegin_;

        /// <summary>
        /// Static constructor to initialize the structure once per application domain.
        /// </summary>
        static ShellColorTable()
        {
            // Built once per AppDomain. The colours are read here and never refreshed, so a theme
            // change made later is not reflected.
            Instance = new ShellColorTable();
        }

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static ShellColorTable Instance { get; private set; }

        /// <summary>
        /// Constructor can only be called once per AppDomain. Fixed VS colors don't change
        /// during execution, so they are read once and copied in fields.
        /// </summary>
        private ShellColorTable()
        {
            var shell2 = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell2;
            // When the UI shell service is unavailable, both colours keep their default value,
            // which is transparent black, and no exception is raised.
            if (shell2 == null)
                return;

            toolStripContentPanelGradientBegin_ = shell2.GetColor(__VSSYSCOLOREX.VSCOLOR_ENVIRONMENT_BACKGROUND_GRADIENTBEGIN);
            toolStripGradientBegin_ = shell2.GetColor(__VSSYSCOLOREX.VSCOLOR_COMMANDBAR_GRADIENT_BEGIN);
            }

        public Color ToolStripContentPanelGradientBegin
        {
            [DebuggerStepThrough]
            get { return toolStripContentPanelGradientBegin_; }
        }

        public Color ToolStripGradientBegin
        {
            [DebuggerStepThrough]
            get { return toolStripGradientBegin_; }
        }
    }

    internal static class ShellColorTableExtensions
    {
        /// <summary>
        /// Helper to parse the uint returned by VS into an RGB color.
        /// </summary>
        public static Color GetColor(this IVsUIShell2 uiShell, __VSSYSCOLOREX colorId)
        {
            uint colorValue;
            // The HRESULT is not checked, so a failed call leaves colorValue at 0 and yields
            // black.
            uiShell.GetVSSysColorEx((int) colorId, out colorValue);

            // The shell packs the colour as 0x00BBGGRR. On a little-endian machine the bytes come
            // out as R, G, B, so 0x00FF8000 gives R=0x00, G=0x80, B=0xFF. The fourth byte is
            // ignored and the colour is opaque.
            var bgr = BitConverter.GetBytes(colorValue);
            return Color.FromRgb(bgr[0], bgr[1], bgr[2]);
            }
    }
}
