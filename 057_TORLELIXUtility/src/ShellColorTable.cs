/*
 * Keeps two Visual Studio theme colors in a singleton that the static constructor creates, reading
 * them once through IVsUIShell2 and the GetColor extension.
 */
using System.Windows.Media;
using Microsoft.VisualStudio.Shell.Interop;

namespace TORLELIX.Utility
{
    public class ShellColorTable
    {
        static ShellColorTable()
        {
            Instance = new ShellColorTable();
        }

        public static ShellColorTable Instance { get; private set; }

        private ShellColorTable()
        {
            // If the shell service is not available when the type is first used, both colors stay
            // default(Color) for the life of the process.
            var uiShell2 = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell2;

            if (uiShell2 == null)
                return;

            // The colors are captured only here, so later theme changes are not picked up.
            toolStripContentPanelGradientBegin_ = uiShell2.GetColor(__VSSYSCOLOREX.VSCOLOR_ENVIRONMENT_BACKGROUND_GRADIENTBEGIN);

            toolStripGradientBegin_ = uiShell2.GetColor(__VSSYSCOLOREX.VSCOLOR_COMMANDBAR_GRADIENT_BEGIN);
        }

        public Color ToolStripContentPanelGradientBegin { get { return toolStripContentPanelGradientBegin_; } }

        private Color toolStripContentPanelGradientBegin_;

        public Color ToolStripGradientBegin { get { return toolStripGradientBegin_; } }

        private Color toolStripGradientBegin_;
    }
}
