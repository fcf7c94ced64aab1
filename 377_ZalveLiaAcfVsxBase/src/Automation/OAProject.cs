namespace ZalveLia.Acf.VsxBase.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>
    /// The automation (DTE) object of a project: name, file, dirty state and save, with the items
    /// and properties that a derived project object supplies.
    /// </summary>
    [ComVisible(true)]
    public class OAProject : EnvDTE.Project
    {
        private readonly ProjectManager _project;

        public OAProject(ProjectManager project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            _project = project;
        }

        /// <summary>The project hierarchy behind this object.</summary>
        public ProjectManager Project
        {
            get { return _project; }
        }

        public virtual string Name
        {
            get { return _project.ProjectName; }
            set { _project.Rename(value); }
        }

        public virtual string FileName
        {
            get { return _project.FileName; }
        }

        public virtual string FullName
        {
            get { return _project.FileName; }
        }

        public virtual string UniqueName
        {
            get
            {
                IntPtr unused = IntPtr.Zero;
                Microsoft.VisualStudio.Shell.Interop.IVsSolution solution =
                    _project.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsSolution)) as Microsoft.VisualStudio.Shell.Interop.IVsSolution;
                string uniqueName;
                if (solution != null && solution.GetUniqueNameOfProject(_project, out uniqueName) == 0)
                {
                    return uniqueName;
                }
                return _project.FileName;
            }
        }

        public virtual bool IsDirty
        {
            get
            {
                int dirty;
                _project.IsDirty(out dirty);
                return dirty != 0;
            }
            set
            {
                if (value)
                {
                    _project.SetDirty();
                }
            }
        }

        public virtual bool Saved
        {
            get { return !IsDirty; }
            set { IsDirty = !value; }
        }

        public virtual string Kind
        {
            get { return _project.ProjectGuid.ToString("B"); }
        }

        public virtual ProjectItems ProjectItems
        {
            get { return null; }
        }

        public virtual Properties Properties
        {
            get { return null; }
        }

        public virtual object Object
        {
            get { return _project; }
        }

        public virtual DTE DTE
        {
            get { return (DTE)_project.GetService(typeof(DTE)); }
        }

        public virtual void Save(string FileName)
        {
            _project.Save(FileName, 1, 0);
        }

        public virtual void SaveAs(string NewFileName)
        {
            _project.Save(NewFileName, 1, 0);
        }

        public virtual Projects Collection { get { return DTE != null ? DTE.Solution.Projects : null; } }
        public virtual ConfigurationManager ConfigurationManager { get { return null; } }
        public virtual Globals Globals { get { return null; } }
        public virtual ProjectItem ParentProjectItem { get { return null; } }
        public virtual CodeModel CodeModel { get { return null; } }
        public virtual object ExtenderNames { get { return new string[0]; } }
        public virtual string ExtenderCATID { get { return string.Empty; } }
        public virtual object get_Extender(string ExtenderName) { return null; }
        public virtual void Delete() { throw new NotSupportedException(); }
    }
}
