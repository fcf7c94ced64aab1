namespace ZalveLia.Acf.VsxBase.Project
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>
    /// The factory that the shell asks to open a project file of this project type: a derived
    /// factory makes the project object (<see cref="CreateProject"/>), which then loads the file.
    /// </summary>
    public abstract class ProjectFactory : IVsProjectFactory
    {
        private readonly Package _package;

        protected ProjectFactory(Package package)
        {
            _package = package;
        }

        protected Package Package
        {
            get { return _package; }
        }

        /// <summary>Makes the (sited) project object for a file.</summary>
        protected abstract ProjectManager CreateProject();

        public virtual int CanCreateProject(string pszFilename, uint grfCreateFlags, out int pfCanCreate)
        {
            pfCanCreate = 1;
            return VSConstants.S_OK;
        }

        public virtual int CreateProject(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppvProject, out int pfCanceled)
        {
            ppvProject = IntPtr.Zero;
            ProjectManager project = CreateProject();
            project.Load(pszFilename, pszLocation, pszName, grfCreateFlags, ref iidProject, out pfCanceled);
            if (pfCanceled != 0)
            {
                return VSConstants.OLE_E_PROMPTSAVECANCELLED;
            }
            IntPtr unknown = Marshal.GetIUnknownForObject(project);
            try
            {
                return Marshal.QueryInterface(unknown, ref iidProject, out ppvProject);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public virtual int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            return VSConstants.S_OK;
        }

        public virtual int Close()
        {
            return VSConstants.S_OK;
        }
    }
}
