namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Microsoft.Build.BuildEngine;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.VsxBase.Project;
    using MSBuildProject = Microsoft.Build.BuildEngine.Project;

    /// <summary>
    /// A project hierarchy kept in an MSBuild project file: loads and saves the file
    /// (<see cref="BuildProject"/>), tells the shell its configurations (one per
    /// "Configuration" of the file) and builds them, and keeps the node that a build is for.
    /// </summary>
    public abstract partial class ProjectManager : HierarchyManager, IVsGetCfgProvider, IVsCfgProvider2
    {
        private readonly Dictionary<string, ProjectConfiguration> _configurations =
            new Dictionary<string, ProjectConfiguration>(StringComparer.OrdinalIgnoreCase);
        private MSBuildProject _buildProject;
        private string _fileName;
        private bool _dirty;

        protected ProjectManager()
        {
            BuildEngine = new ProjectBuildEngine();
        }

        /// <summary>The MSBuild project of the project file (old engine API, as the nodes use it).</summary>
        public MSBuildProject BuildProject
        {
            get { return _buildProject; }
        }

        public ProjectBuildEngine BuildEngine { get; private set; }

        /// <summary>The node that the next build is for; null builds the whole project.</summary>
        public HierarchyNode BuildableNode { get; set; }

        public string FileName
        {
            get { return _fileName; }
            protected set { _fileName = Path.GetFullPath(value); }
        }

        public string ProjectFile
        {
            get { return Path.GetFileName(_fileName); }
        }

        public string ProjectFolder
        {
            get { return Path.GetDirectoryName(_fileName); }
        }

        public string ProjectName
        {
            get { return Path.GetFileNameWithoutExtension(_fileName); }
        }

        public virtual Guid ProjectGuid
        {
            get
            {
                string value = _buildProject != null ? _buildProject.GetEvaluatedProperty("ProjectGuid") : null;
                Guid guid;
                return value != null && Guid.TryParse(value, out guid) ? guid : Guid.Empty;
            }
        }

        /// <summary>The projects that this one depends on; none by default.</summary>
        public virtual IEnumerable<ProjectDependency> GetProjectDependencies()
        {
            return new ProjectDependency[0];
        }

        public virtual bool IsInitialized()
        {
            return _buildProject != null;
        }

        /// <summary>The nodes of this project that are selected in the shell.</summary>
        public IList<HierarchyNode> GetSelectedNodes()
        {
            List<HierarchyNode> nodes = new List<HierarchyNode>();
            IVsMonitorSelection monitor = GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (monitor == null)
            {
                return nodes;
            }
            IntPtr hierarchyPtr = IntPtr.Zero, container = IntPtr.Zero;
            uint itemId;
            IVsMultiItemSelect multi;
            try
            {
                ErrorHandler.ThrowOnFailure(monitor.GetCurrentSelection(out hierarchyPtr, out itemId, out multi, out container));
                if (multi != null)
                {
                    uint count;
                    int single;
                    ErrorHandler.ThrowOnFailure(multi.GetSelectionInfo(out count, out single));
                    VSITEMSELECTION[] items = new VSITEMSELECTION[count];
                    if (count > 0)
                    {
                        ErrorHandler.ThrowOnFailure(multi.GetSelectedItems(0, count, items));
                    }
                    foreach (VSITEMSELECTION item in items)
                    {
                        AddIfOurs(nodes, item.pHier, item.itemid);
                    }
                }
                else if (hierarchyPtr != IntPtr.Zero)
                {
                    AddIfOurs(nodes, System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(hierarchyPtr) as IVsHierarchy, itemId);
                }
            }
            finally
            {
                if (hierarchyPtr != IntPtr.Zero) System.Runtime.InteropServices.Marshal.Release(hierarchyPtr);
                if (container != IntPtr.Zero) System.Runtime.InteropServices.Marshal.Release(container);
            }
            return nodes;
        }

        /// <summary>Opens the project file (the factory calls it for a new project object).</summary>
        protected internal virtual void Load(string fileName, string location, string name, uint flags, ref Guid iidProject, out int canceled)
        {
            canceled = 0;
            _fileName = Path.GetFullPath(fileName);
            _buildProject = new MSBuildProject(Engine.GlobalEngine);
            _buildProject.Load(_fileName);
            _dirty = false;
        }

        /// <summary>Writes the MSBuild project to another file, which becomes the project file.</summary>
        protected virtual void SaveMSBuildProjectFileAs(string newFileName)
        {
            _buildProject.Save(newFileName);
            _fileName = Path.GetFullPath(newFileName);
            _dirty = false;
        }

        /// <summary>Renames the project file (and so the project).</summary>
        public virtual void Rename(string newName)
        {
            string newFile = Path.Combine(ProjectFolder, newName + Path.GetExtension(_fileName));
            if (string.Equals(newFile, _fileName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            File.Move(_fileName, newFile);
            _fileName = newFile;
            HierarchyRoot.OnPropertyChanged(PropertyId.Caption);
        }

        public void SetDirty()
        {
            _dirty = true;
        }

        public virtual int IsDirty(out int isDirty)
        {
            isDirty = _dirty || (_buildProject != null && _buildProject.IsDirty) ? 1 : 0;
            return VSConstants.S_OK;
        }

        /// <summary>Saves the project file, or saves it as <paramref name="pszFilename"/> when given.</summary>
        public virtual int Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            if (_buildProject == null)
            {
                return VSConstants.E_UNEXPECTED;
            }
            if (string.IsNullOrEmpty(pszFilename) || string.Equals(Path.GetFullPath(pszFilename), _fileName, StringComparison.OrdinalIgnoreCase))
            {
                _buildProject.Save(_fileName);
                _dirty = false;
            }
            else if (fRemember != 0)
            {
                SaveMSBuildProjectFileAs(pszFilename);
            }
            else
            {
                _buildProject.Save(pszFilename);
            }
            return VSConstants.S_OK;
        }

        public virtual int Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            Guid iid = typeof(IVsHierarchy).GUID;
            int canceled;
            Load(pszFilename, null, null, grfMode, ref iid, out canceled);
            return canceled != 0 ? VSConstants.OLE_E_PROMPTSAVECANCELLED : VSConstants.S_OK;
        }

        /// <summary>The configuration of a name, made on first use.</summary>
        public ProjectConfiguration GetProjectConfiguration(string configName)
        {
            ProjectConfiguration configuration;
            if (!_configurations.TryGetValue(configName, out configuration))
            {
                configuration = CreateProjectConfiguration(configName);
                _configurations.Add(configName, configuration);
            }
            return configuration;
        }

        protected virtual ProjectConfiguration CreateProjectConfiguration(string configName)
        {
            return new ProjectConfiguration(this, configName);
        }

        /// <summary>The configuration names of the project file (its Configuration conditions).</summary>
        public virtual string[] GetConfigurationNames()
        {
            List<string> names = new List<string>();
            if (_buildProject != null)
            {
                foreach (BuildPropertyGroup group in _buildProject.PropertyGroups)
                {
                    string condition = group.Condition;
                    int start = condition.IndexOf("'==", StringComparison.Ordinal);
                    if (condition.Contains("$(Configuration)") && start >= 0)
                    {
                        string name = condition.Substring(start + 3).Trim().Trim('\'').Split('|')[0].Trim();
                        if (name.Length > 0 && !names.Contains(name))
                        {
                            names.Add(name);
                        }
                    }
                }
            }
            if (names.Count == 0)
            {
                names.Add("Debug");
            }
            return names.ToArray();
        }

        public override void CloseInternal()
        {
            if (_buildProject != null)
            {
                Engine.GlobalEngine.UnloadProject(_buildProject);
                _buildProject = null;
            }
            base.CloseInternal();
        }

        private void AddIfOurs(List<HierarchyNode> nodes, IVsHierarchy hierarchy, uint itemId)
        {
            if (ReferenceEquals(hierarchy, this) || (hierarchy != null && Utility.Utilities.IsSameComObject(hierarchy, this)))
            {
                HierarchyNode node = NodeFromItemId(itemId);
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
        }

        #region IVsGetCfgProvider, IVsCfgProvider2

        public virtual int GetCfgProvider(out IVsCfgProvider ppCfgProvider)
        {
            ppCfgProvider = this;
            return VSConstants.S_OK;
        }

        public int GetCfgs(uint celt, IVsCfg[] a, uint[] pcActual, uint[] prgfFlags)
        {
            string[] names = GetConfigurationNames();
            if (pcActual != null && pcActual.Length > 0)
            {
                pcActual[0] = (uint)names.Length;
            }
            if (a != null)
            {
                for (int i = 0; i < celt && i < names.Length && i < a.Length; i++)
                {
                    a[i] = GetProjectConfiguration(names[i]);
                }
            }
            if (prgfFlags != null && prgfFlags.Length > 0)
            {
                prgfFlags[0] = 0;
            }
            return VSConstants.S_OK;
        }

        public int GetCfgNames(uint celt, string[] rgbstr, uint[] pcActual)
        {
            string[] names = GetConfigurationNames();
            if (pcActual != null && pcActual.Length > 0)
            {
                pcActual[0] = (uint)names.Length;
            }
            if (rgbstr != null)
            {
                for (int i = 0; i < celt && i < names.Length && i < rgbstr.Length; i++)
                {
                    rgbstr[i] = names[i];
                }
            }
            return VSConstants.S_OK;
        }

        public int GetPlatformNames(uint celt, string[] rgbstr, uint[] pcActual)
        {
            return GetSupportedPlatformNames(celt, rgbstr, pcActual);
        }

        public int GetSupportedPlatformNames(uint celt, string[] rgbstr, uint[] pcActual)
        {
            if (pcActual != null && pcActual.Length > 0)
            {
                pcActual[0] = 1;
            }
            if (rgbstr != null && celt > 0 && rgbstr.Length > 0)
            {
                rgbstr[0] = ProjectConfiguration.PlatformName;
            }
            return VSConstants.S_OK;
        }

        public int GetCfgOfName(string pszCfgName, string pszPlatformName, out IVsCfg ppCfg)
        {
            ppCfg = Array.IndexOf(GetConfigurationNames(), pszCfgName) >= 0 ? GetProjectConfiguration(pszCfgName) : null;
            return ppCfg != null ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }

        public int GetCfgProviderProperty(int propid, out object var)
        {
            var = null;
            switch ((__VSCFGPROPID)propid)
            {
                case __VSCFGPROPID.VSCFGPROPID_SupportsCfgAdd:
                case __VSCFGPROPID.VSCFGPROPID_SupportsCfgDelete:
                case __VSCFGPROPID.VSCFGPROPID_SupportsCfgRename:
                case __VSCFGPROPID.VSCFGPROPID_SupportsPlatformAdd:
                case __VSCFGPROPID.VSCFGPROPID_SupportsPlatformDelete:
                    var = false;
                    return VSConstants.S_OK;
                default:
                    return VSConstants.E_NOTIMPL;
            }
        }

        public int AddCfgsOfCfgName(string pszCfgName, string pszCloneCfgName, int fPrivate) { return VSConstants.E_NOTIMPL; }
        public int DeleteCfgsOfCfgName(string pszCfgName) { return VSConstants.E_NOTIMPL; }
        public int RenameCfgsOfCfgName(string pszOldName, string pszNewName) { return VSConstants.E_NOTIMPL; }
        public int AddCfgsOfPlatformName(string pszPlatformName, string pszClonePlatformName) { return VSConstants.E_NOTIMPL; }
        public int DeleteCfgsOfPlatformName(string pszPlatformName) { return VSConstants.E_NOTIMPL; }
        public int AdviseCfgProviderEvents(IVsCfgProviderEvents pCPE, out uint pdwCookie) { pdwCookie = 0; return VSConstants.S_OK; }
        public int UnadviseCfgProviderEvents(uint dwCookie) { return VSConstants.S_OK; }

        #endregion
    }

    /// <summary>Tells whether a build of the project runs now.</summary>
    public sealed class ProjectBuildEngine
    {
        public bool IsBuilding { get; internal set; }
    }
}
