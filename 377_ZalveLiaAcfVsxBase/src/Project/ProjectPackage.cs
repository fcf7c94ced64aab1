namespace ZalveLia.Acf.VsxBase.Project
{
    using System;
    using System.ComponentModel.Design;
    using System.Text;
    using Microsoft.VisualStudio.Shell;
    using ZalveLia.Acf.VsxBase.Shell;

    /// <summary>
    /// Base of a package that brings a project type: once the shell is up it follows the
    /// selection (SelectionListener), and it wires tool bar commands with their status queries.
    /// Problems met while it starts are collected in <see cref="ProjectLog"/>.
    /// </summary>
    public abstract partial class ProjectPackage : AcfPackage
    {
        private readonly StringBuilder _projectLog = new StringBuilder();

        /// <summary>What went wrong while the package started, or null when nothing did.</summary>
        public string ProjectLog
        {
            get { return _projectLog.Length > 0 ? _projectLog.ToString() : null; }
        }

        protected void AppendProjectLog(string message)
        {
            _projectLog.AppendLine(message);
        }

        /// <summary>Adds a tool bar command whose state <paramref name="query"/> sets before it is shown.</summary>
        protected void AddToolbarCommandEventHandlers(IMenuCommandService menuCommandService, OleMenuCommand command, EventHandler query)
        {
            if (menuCommandService == null || command == null)
            {
                return;
            }
            if (query != null)
            {
                command.BeforeQueryStatus += query;
            }
            menuCommandService.AddCommand(command);
        }

        protected override void PostZombieInitialize()
        {
            base.PostZombieInitialize();
            try
            {
                CreateSelectionListener();
            }
            catch (Exception e)
            {
                AppendProjectLog(Properties.Resources.SelectionListenerFailed + e.Message);
            }
        }

        partial void CreateSelectionListener();

        partial void DisposeSelectionListener();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeSelectionListener();
            }
            base.Dispose(disposing);
        }
    }
}
