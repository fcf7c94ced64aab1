namespace ZalveLia.Acf.VsxBase.Project
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>
    /// One configuration of a project (for instance Online or Simulation), as the shell's
    /// configuration manager sees it. Its build side is a <see cref="BuildableProjectConfiguration"/>,
    /// which the controller project may supply through its factory.
    /// </summary>
    public partial class ProjectConfiguration : IVsProjectCfg2, IVsDebuggableProjectCfg
    {
        internal const string PlatformName = "Any CPU";

        private BuildableProjectConfiguration _buildable;

        public ProjectConfiguration(ProjectManager project, string configName)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            ProjectMgr = project;
            ConfigName = configName;
        }

        public ProjectManager ProjectMgr { get; private set; }

        public string ConfigName { get; private set; }

        /// <summary>The build side, made once: by the controller project's factory when it has one.</summary>
        public BuildableProjectConfiguration Buildable
        {
            get
            {
                if (_buildable == null)
                {
                    CreateBuildable(ref _buildable);
                    if (_buildable == null)
                    {
                        _buildable = new BuildableProjectConfiguration(this);
                    }
                }
                return _buildable;
            }
        }

        partial void CreateBuildable(ref BuildableProjectConfiguration buildable);

        /// <summary>Starts a debug session of the project (after its preparation step).</summary>
        public int DebugLaunch(uint grfLaunch)
        {
            int hr = ProjectMgr.OnBeforeDebugLaunch();
            return ErrorHandler.Succeeded(hr) ? ProjectMgr.OnDebugLauch() : hr;
        }

        public int QueryDebugLaunch(uint grfLaunch, out int pfCanLaunch)
        {
            pfCanLaunch = ProjectMgr.QueryDebugLaunch() ? 1 : 0;
            return VSConstants.S_OK;
        }

        public int get_DisplayName(out string pbstrDisplayName)
        {
            pbstrDisplayName = ConfigName + "|" + PlatformName;
            return VSConstants.S_OK;
        }

        public int get_CanonicalName(out string pbstrCanonicalName)
        {
            pbstrCanonicalName = ConfigName;
            return VSConstants.S_OK;
        }

        public int get_Platform(out Guid pguidPlatform)
        {
            pguidPlatform = Guid.Empty;
            return VSConstants.E_NOTIMPL;
        }

        public int get_BuildableProjectCfg(out IVsBuildableProjectCfg ppIVsBuildableProjectCfg)
        {
            ppIVsBuildableProjectCfg = Buildable;
            return VSConstants.S_OK;
        }

        public int get_ProjectCfgProvider(out IVsProjectCfgProvider ppIVsProjectCfgProvider)
        {
            ppIVsProjectCfgProvider = null;
            return VSConstants.E_NOTIMPL;
        }

        public int get_IsDebugOnly(out int pfIsDebugOnly) { pfIsDebugOnly = 0; return VSConstants.S_OK; }
        public int get_IsReleaseOnly(out int pfIsReleaseOnly) { pfIsReleaseOnly = 0; return VSConstants.S_OK; }
        public int get_IsPackaged(out int pfIsPackaged) { pfIsPackaged = 0; return VSConstants.S_OK; }
        public int get_IsSpecifyingOutputSupported(out int pfIsSpecifyingOutputSupported) { pfIsSpecifyingOutputSupported = 0; return VSConstants.S_OK; }
        public int get_TargetCodePage(out uint puiTargetCodePage) { puiTargetCodePage = 0; return VSConstants.E_NOTIMPL; }
        public int get_UpdateSequenceNumber(Microsoft.VisualStudio.OLE.Interop.ULARGE_INTEGER[] puliUSN) { return VSConstants.E_NOTIMPL; }
        public int get_RootURL(out string pbstrRootURL) { pbstrRootURL = null; return VSConstants.E_NOTIMPL; }
        public int EnumOutputs(out IVsEnumOutputs ppIVsEnumOutputs) { ppIVsEnumOutputs = null; return VSConstants.E_NOTIMPL; }
        public int OpenOutput(string szOutputCanonicalName, out IVsOutput ppIVsOutput) { ppIVsOutput = null; return VSConstants.E_NOTIMPL; }
        public int get_CfgType(ref Guid iidCfg, out IntPtr ppCfg) { ppCfg = IntPtr.Zero; return VSConstants.E_NOINTERFACE; }
        public int get_OutputGroups(uint celt, IVsOutputGroup[] rgpcfg, uint[] pcActual) { if (pcActual != null && pcActual.Length > 0) pcActual[0] = 0; return VSConstants.S_OK; }
        public int OpenOutputGroup(string szCanonicalName, out IVsOutputGroup ppIVsOutputGroup) { ppIVsOutputGroup = null; return VSConstants.E_NOTIMPL; }
        public int OutputsRequireAppRoot(out int pfRequiresAppRoot) { pfRequiresAppRoot = 0; return VSConstants.S_OK; }
        public int get_VirtualRoot(out string pbstrVRoot) { pbstrVRoot = null; return VSConstants.E_NOTIMPL; }
        public int get_IsPrivate(out int pfPrivate) { pfPrivate = 0; return VSConstants.S_OK; }
    }
}
