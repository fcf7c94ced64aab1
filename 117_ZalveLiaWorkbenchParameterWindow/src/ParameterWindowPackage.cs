/*
 * Registers a Visual Studio package that loads once a solution exists and offers one
 * single-instance, left-docked parameters tool window. After the base zombie setup, one command ID
 * is wired in two ways: as a tree-node command on function block and function nodes, and as a menu
 * command in the menu command service. Both invoke paths find or create pane instance 0 and show
 * its frame. Failures are reported through the ACF UI shell or `Utilities` and are not rethrown.
 */
namespace ZalveLia.Workbench.ParameterWindow.Vsx
{
    using System;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.InteropServices;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Acf.VsxBase.Project;
    using ZalveLia.Acf.VsxBase.Shell;
    using ZalveLia.Acf.VsxBase.Utility;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.Win32;

    using ZalveLia.Acf.Control.Iec61131;

    using ProjectType = ZalveLia.Acf.ProjectType;


    /// <summary>
    /// `MultiInstances = false` matches the fixed instance id 0 that both invoke handlers pass to
    /// `FindToolWindow`.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]

    [ProvideMenuResource("VSPackage.ctmenu", 4)]

    [ProvideToolWindow(typeof(ParametersToolWindowPane), MultiInstances = false, Style = VsDockStyle.Linked, Orientation = ToolWindowOrientation.Left, Transient = false)]

    [ProvideAutoLoad(VSConstants.UICONTEXT.SolutionExists_string)]

    [Guid(ParameterWindowVsct.guidParameterWindowPkgString)]
    public sealed class ParameterWindowPackage : AcfPackage
    {
        ///// <summary>
        ///// Initializes a new instance of the <see cref="ParameterWindowPackage"/> class.
        ///// </summary>
        public ParameterWindowPackage()
        {
            // `ToString()` here gives the package's runtime type name, so the trace shows which
            // package was constructed.
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
        }

        /////////////////////////////////////////////////////////////////////////////
        //// Overridden Package Implementation

        #region Package Members

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));

            // Any exception from base setup or monitoring is reported as fatal through the UI
            // shell. If that shell service is missing, the exception is dropped with no report.
            try
            {
                base.Initialize();
                // This runs only after `base.Initialize()` succeeds. If base setup throws,
                // property monitoring never starts.
                StartVsShellPropertyChangesMonitoring();
            }
            catch (Exception ex)
            {
                // Report unhandled exceptions
                IAcfUIShell shell = this.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                {
                    shell.ReportFatalError("ParameterWindowPackage", ex, this.GetType(), string.Empty);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void PostZombieInitialize()
        {
            // The services and node types are cast or used without null checks. A missing one
            // throws here, and the rest of the wiring is skipped and reported as a non-fatal
            // error.
            try
            {
                base.PostZombieInitialize();

                IAcfTreeNodeService nodeService = (IAcfTreeNodeService)this.GetService(typeof(IAcfTreeNodeService));

                // The same command ID serves the tree-node handlers and the menu command below, so
                // both routes share one menu entry.
                CommandID myCommand = new CommandID(ParameterWindowVsct.guidParameterWindowCmdSet, ParameterWindowVsct.CMD_Parameters);
                IAcfTreeNodeType fbType = nodeService.GetNodeType(ProjectType.NodeTypes.FunctionBlock);
                IAcfTreeNodeType funcType = nodeService.GetNodeType(ProjectType.NodeTypes.Function);

                // Function block and function nodes get the same two handlers, so both POU kinds
                // query and open the window in the same way.
                IAcfTreeNodeCommand commandHandler = fbType.GetCommandHandler(myCommand);
                commandHandler.Query += this.Parameters_Query;
                commandHandler.Invoke += this.Parameters_Invoke;

                commandHandler = funcType.GetCommandHandler(myCommand);
                commandHandler.Query += this.Parameters_Query;
                commandHandler.Invoke += this.Parameters_Invoke;

                // Register commands, these are used to populate the acf details view
                IMenuCommandService mcs = (IMenuCommandService)this.GetService(typeof(IMenuCommandService));
                // The second argument (change handler) is null. `ViewParameters_Query` runs as the
                // before-query-status callback and sets `Enabled` each time the menu is shown.
                OleMenuCommand viewPropMI = new OleMenuCommand(this.ViewParameters_Invoke, null, this.ViewParameters_Query, myCommand);
                mcs.AddCommand(viewPropMI);
            }
            catch (Exception ex)
            {
                IAcfUIShell shell = this.GetService(typeof(SAcfUIShell)) as IAcfUIShell;

                if (shell != null)
                {
                    shell.ReportError("Package PostZombieInitialize", ex, null, string.Empty);
                }
            }
        }

        /// <summary>
        /// A node counts as supported and enabled only when its selection resolves to a POU.
        /// Otherwise the status is set to `NONE`.
        /// </summary>
        private void Parameters_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            IAcfPou pou = node.Selection.Pou;

            if (pou != null)
            {
                status = AcfCommandStatus.SUPPORTED | AcfCommandStatus.ENABLED;
            }
            else
            {
                status = AcfCommandStatus.NONE;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void Parameters_Invoke(IAcfTreeNode node)
        {
            // The POU is checked again at invoke time. When there is none, nothing happens and no
            // error is reported.
            try
            {
                IAcfPou pou = node.Selection.Pou;
                if (pou != null)
                {
                    // Passing `true` makes `FindToolWindow` create the pane on first use. A
                    // missing frame becomes a `NotSupportedException`, so it is reported through
                    // the same local error path.
                    ToolWindowPane pane = this.FindToolWindow(typeof(ParametersToolWindowPane), 0, true);
                    if (pane == null || pane.Frame == null)
                    {
                        throw new NotSupportedException();
                    }

                    IVsWindowFrame frame = (IVsWindowFrame)pane.Frame;
                    // A failing HRESULT from `Show` becomes an exception, which the catch below
                    // reports.
                    ErrorHandler.ThrowOnFailure(frame.Show());
                }
            }
            catch (Exception ex)
            {
                Utilities.ReportLocalError(this.GetType(), Assembly.GetExecutingAssembly().GetName().Name, "Show Parameters", ex, null);
            }
        }

        /// <summary>
        /// The command starts disabled on every query. For example, two selected function blocks
        /// give `Length` 2, so it stays disabled.
        /// </summary>
        private void ViewParameters_Query(object sender, EventArgs e)
        {
            OleMenuCommand cmd = sender as OleMenuCommand;
            if (cmd == null) 
                return;
            cmd.Enabled = false;

            object[] currentSelection = CurrentSelection.GetSelection();
            if (currentSelection.Length == 1)
            {
                if (currentSelection[0] is IAcfFunctionBlock || currentSelection[0] is IAcfFunction)
                    cmd.Enabled = true;
            }

        }

        /// <summary>
        /// Unlike the tree-node path, this handler does not check the selection itself. It relies
        /// on `ViewParameters_Query` having enabled the command.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ViewParameters_Invoke(object sender, EventArgs e)
        {
            try
            {
                ToolWindowPane pane = this.FindToolWindow(typeof(ParametersToolWindowPane), 0, true);
                if (pane == null || pane.Frame == null)
                {
                    throw new NotSupportedException();
                }

                IVsWindowFrame frame = (IVsWindowFrame)pane.Frame;
                ErrorHandler.ThrowOnFailure(frame.Show());
            }
            catch (Exception ex)
            {
                Utilities.ReportLocalError(this.GetType(), Assembly.GetExecutingAssembly().GetName().Name, "ViewParameters_Invoke", ex, null);
            }
        }

        #endregion
    }
}
