/*
 * Registers the I/O wiring tool with the Visual Studio shell. The attributes declare the package,
 * options page and profile, menus, key bindings, the editor factory and its logical view, and the
 * ACF tree node editor and node type that link the tool into the project tree. When loaded,
 * Initialize registers an EditorFactory and starts watching shell property changes. When an ACF
 * style manager exists, it also registers the default node style with its caption and image. Any
 * exception in these steps is reported as a fatal error through the ACF UI shell instead of being
 * propagated.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.IoWiringTool.Settings;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Workbench.IoWiringTool.Vsx
{
    [Guid(IoWiringTool.guidIoWiringToolPkgString)]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideAutoLoad("{f1536ef8-92ec-443c-9ed7-fdadf150da82}")]
    [ProvideOptionPage(typeof(IoWiringToolSettingsPage), "I/O Device Settings CAM3", "General", 113, 114, true)]
    [ProvideProfileAttribute(typeof(IoWiringToolSettingsPage), "ACP Settings", "I/O Device Settings CAM3", 113, 114, true, DescriptionResourceID = 115)]
    [ProvideLoadKey("Standard", "1.0", "I/O Wiring", "ZalveLia", 1)]
    [ProvideMenuResource(1000, 1)]

    [ProvideEditorExtension(typeof(EditorFactory), ".myext", 50, ProjectGuid = "{A2FE74E1-B743-11d0-AE1A-00A0C90FFFC3}", TemplateDir = "..\\..\\Templates", NameResourceID = 105, DefaultName = "Package Name")]
    [ZalveLia.Acf.ProjectType.AcfTreeNodeEditor("2d07a50d-ed77-437b-9550-ecd2a9126976", IoWiringTool.guidIoWiringToolNodeString, 1)]
    [ZalveLia.Acf.ProjectType.AcfTreeNodeType(typeof(Node.IoWiringNodeType))]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideKeyBindingTable(IoWiringTool.guidIoWiringToolVsxEditorFactoryString, 102)]
    [ProvideEditorLogicalView(typeof(EditorFactory), "{7651a703-06e5-11d1-8ebd-00a0c90f26ea}")]

    public sealed class IoWiringToolPackage : AcfPackage
    {
        public IoWiringToolPackage()
        {
            Trace.WriteLine(string.Format("Entering constructor for: {0}", this));
        }

#region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format("Entering Initialize() of: {0}", this));

            try
            {
                base.Initialize();

                // The factory's GUID is the same one named in the tree node editor and key binding
                // attributes, so changing it means changing all three.
                this.RegisterEditorFactory(new EditorFactory());
                this.StartVsShellPropertyChangesMonitoring();

                var styleManager = GetService(typeof(IAcfStyleManager)) as IAcfStyleManager;
                if (styleManager != null)
                {
                    // This style GUID is the one IoWiringNodeType returns as StyleDefault, which
                    // links nodes of that type to this caption and image.
                    styleManager.RegisterStyle(IoWiringTool.guidIoWiringToolDefault,
                        IoWiring.IoWiringCaption, string.Empty, Resources.IoWiringNode);
                }
            }
            catch (Exception e)
            {
                // Errors are reported, not rethrown. If the UI shell service cannot be found, the
                // exception goes nowhere.
                var uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                    uiShell.ReportFatalError("IoWiringTool", e, GetType(), string.Empty);
            }
        }
#endregion
    }
}
