namespace ZalveLia.Acf.VsxBase.Project
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Build.Framework;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>
    /// The build side of a project configuration: runs the MSBuild targets of the project file
    /// (Build, Rebuild, Clean) for the shell, writes their messages to the build output pane and
    /// tells the shell's build status callbacks when a build begins and ends.
    /// </summary>
    public partial class BuildableProjectConfiguration : IVsBuildableProjectCfg
    {
        private const uint RebuildFlag = 0x1;

        private readonly Dictionary<uint, IVsBuildStatusCallback> _callbacks = new Dictionary<uint, IVsBuildStatusCallback>();
        private uint _nextCookie = 1;
        private bool _building;

        public BuildableProjectConfiguration(ProjectConfiguration config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            Config = config;
            CleanEnabled = true;
            RebuildEnabled = true;
        }

        public ProjectConfiguration Config { get; private set; }

        public ProjectManager ProjectMgr
        {
            get { return Config.ProjectMgr; }
        }

        /// <summary>Whether a clean has to be confirmed by the user.</summary>
        public bool CleanEnabled { get; set; }

        /// <summary>Whether a rebuild has to be confirmed by the user.</summary>
        public bool RebuildEnabled { get; set; }

        /// <summary>Builds (bit 0x1 of the options: rebuilds) the project.</summary>
        public virtual int StartBuild(IVsOutputWindowPane pIVsOutputWindowPane, uint options)
        {
            return Build(pIVsOutputWindowPane, (options & RebuildFlag) != 0 ? "Rebuild" : "Build") == 1 ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        public virtual int StartClean(IVsOutputWindowPane pIVsOutputWindowPane, uint options)
        {
            return Build(pIVsOutputWindowPane, "Clean") == 1 ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        /// <summary>
        /// Runs one target of the project file for this configuration; returns 1 on success, 0 on
        /// failure. The build status callbacks hear the begin and the end.
        /// </summary>
        public virtual int Build(IVsOutputWindowPane pane, string target)
        {
            Microsoft.Build.BuildEngine.Project project = ProjectMgr.BuildProject;
            if (project == null)
            {
                return 0;
            }
            int continueBuild = 1;
            foreach (IVsBuildStatusCallback callback in new List<IVsBuildStatusCallback>(_callbacks.Values))
            {
                callback.BuildBegin(ref continueBuild);
            }
            if (continueBuild == 0)
            {
                return 0;
            }
            bool success = false;
            PaneLogger logger = new PaneLogger(pane);
            _building = true;
            ProjectMgr.BuildEngine.IsBuilding = true;
            try
            {
                project.GlobalProperties.SetProperty("Configuration", Config.ConfigName);
                project.ParentEngine.RegisterLogger(logger);
                success = project.Build(target);
            }
            finally
            {
                project.ParentEngine.UnregisterAllLoggers();
                ProjectMgr.BuildEngine.IsBuilding = false;
                _building = false;
                foreach (IVsBuildStatusCallback callback in new List<IVsBuildStatusCallback>(_callbacks.Values))
                {
                    callback.BuildEnd(success ? 1 : 0);
                }
            }
            return success ? 1 : 0;
        }

        public int get_ProjectCfg(out IVsProjectCfg ppIVsProjectCfg)
        {
            ppIVsProjectCfg = Config;
            return VSConstants.S_OK;
        }

        public int AdviseBuildStatusCallback(IVsBuildStatusCallback pIVsBuildStatusCallback, out uint pdwCookie)
        {
            pdwCookie = _nextCookie++;
            _callbacks[pdwCookie] = pIVsBuildStatusCallback;
            return VSConstants.S_OK;
        }

        public int UnadviseBuildStatusCallback(uint dwCookie)
        {
            _callbacks.Remove(dwCookie);
            return VSConstants.S_OK;
        }

        public int QueryStartBuild(uint options, int[] pfSupported, int[] pfReady)
        {
            return Ready(pfSupported, pfReady);
        }

        public int QueryStartClean(uint options, int[] pfSupported, int[] pfReady)
        {
            return Ready(pfSupported, pfReady);
        }

        public int QueryStartUpToDateCheck(uint options, int[] pfSupported, int[] pfReady)
        {
            if (pfSupported != null && pfSupported.Length > 0) pfSupported[0] = 0;
            if (pfReady != null && pfReady.Length > 0) pfReady[0] = 0;
            return VSConstants.S_OK;
        }

        public int StartUpToDateCheck(IVsOutputWindowPane pIVsOutputWindowPane, uint options)
        {
            return VSConstants.E_NOTIMPL;
        }

        public int QueryStatus(out int pfBuildDone)
        {
            pfBuildDone = _building ? 0 : 1;
            return VSConstants.S_OK;
        }

        public int Stop(int fSync)
        {
            return VSConstants.S_OK;
        }

        public int Wait(uint dwMilliseconds, int fTickWhenMessageQNotEmpty)
        {
            return VSConstants.E_NOTIMPL;
        }

        private int Ready(int[] pfSupported, int[] pfReady)
        {
            if (pfSupported != null && pfSupported.Length > 0) pfSupported[0] = 1;
            if (pfReady != null && pfReady.Length > 0) pfReady[0] = _building ? 0 : 1;
            return VSConstants.S_OK;
        }

        /// <summary>Writes the build's errors, warnings and messages to the build output pane.</summary>
        private sealed class PaneLogger : ILogger
        {
            private readonly IVsOutputWindowPane _pane;

            public PaneLogger(IVsOutputWindowPane pane)
            {
                _pane = pane;
                Verbosity = LoggerVerbosity.Normal;
            }

            public LoggerVerbosity Verbosity { get; set; }
            public string Parameters { get; set; }

            public void Initialize(IEventSource eventSource)
            {
                eventSource.ErrorRaised += (s, e) => Write(string.Format("{0}({1},{2}): error {3}: {4}", e.File, e.LineNumber, e.ColumnNumber, e.Code, e.Message));
                eventSource.WarningRaised += (s, e) => Write(string.Format("{0}({1},{2}): warning {3}: {4}", e.File, e.LineNumber, e.ColumnNumber, e.Code, e.Message));
                eventSource.MessageRaised += (s, e) => { if (e.Importance != MessageImportance.Low) Write(e.Message); };
            }

            public void Shutdown()
            {
            }

            private void Write(string text)
            {
                if (_pane != null)
                {
                    _pane.OutputStringThreadSafe(text + Environment.NewLine);
                }
            }
        }
    }
}
