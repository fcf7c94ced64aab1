// Ignore Spelling: lib

namespace TorvaZa.TrendingPackage
{
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Debug;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.Acf.Control.Iec61131;
    using SELDALOR.CatalogService;
    using System.IO;
    using System;
    using TorvaZa.TrendingPackage.Helpers;
    using System.Windows.Input;
    using System.Windows.Controls;
    using TorvaZa.TrendingPackage.Nodes;

    public class TrendingLib : AcfSymbolicElement, ITrendingProject, IAcfDocument
    {
        /// <summary>
        /// The dirty flag.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// The configs.
        /// </summary>
        private AcfCollection<IAcfConfiguration> configs;

        /// <summary>
        /// Session manager for online monitoring
        /// </summary>
        private AcfOnlineSessionManager onlineSessionManager;

        /// <summary>
        /// The service provider service.
        /// </summary>
        private IServiceProvider serviceProvider;

        /// <summary>
        /// The file info used to store the document moniker.
        /// </summary>
        private FileInfo fileInfo;

        /// <summary>
        /// Occurs when the document was saved.
        /// </summary>
        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved;

        /// <summary>
        /// Occurs when the document is about to be saved.
        /// </summary>
        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving;

        public IAcfOnlineSessionManager OnlineSessionManager
        {
            get
            {
                // The session manager is created on first read and shared across later reads.
                if (this.onlineSessionManager == null)
                {
                    this.onlineSessionManager = new AcfOnlineSessionManager();
                }

                return this.onlineSessionManager;
            }
        }

        /// <summary>
        /// Gets the configurations contained in the CAM project.
        /// </summary>
        public IAcfCollection<IAcfConfiguration> Configurations
        {
            get
            {
                return this.GetConfigurations();
            }
        }

        /// <summary>
        /// Gets or sets the list of trend nodes for this project.
        /// </summary>
        public IList<TrendNode> TrendNodes { get; set; }

        /// <summary>
        /// Gets the document.
        /// </summary>
        public IAcfDocument Document
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Gets a value indicating whether document is closed.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document needs saving.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }

            set
            {
                this.isDirty = value;
            }
        }

        /// <summary>
        /// Gets or sets the moniker.
        /// </summary>
        public string Moniker
        {
            get
            {
                // Throws if read before Load or Save has set the file info.
                return this.fileInfo.FullName;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets the breakpoint manager.
        /// </summary>
        public IAcfBreakpointManager BreakpointManager
        {
            get { return new AcfBreakpointManager(this); }
        }

        /// <summary>
        /// Gets the CAM Id.
        /// </summary>
        public IAcfId CamId
        {
            get { return new FeatureId(Guids.GuidTrendCamId); }
        }

        /// <summary>
        /// Gets the linked document extensions.
        /// </summary>
        public IDictionary<string, Type> LinkedDocumentExtensions
        {
            get
            {
                return new Dictionary<string, Type>();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendingLib"/> class.
        /// </summary>
        /// <param name="host">The host service provider.</param>
        public TrendingLib(IServiceProvider host)
        {
            this.serviceProvider = host;
            this.TrendNodes = new List<TrendNode>();
            this.isDirty = false;
            // Every new library initializes and starts the device monitor for the current
            // solution.
            ProjectOrganizerDeviceMonitor.Initialize(VSPackageHelper.GetSolution());
            ProjectOrganizerDeviceMonitor.Instance.Start();
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Opens a document for a given moniker.
        /// </summary>
        /// <param name="moniker">The moniker.</param>
        public void Load(string moniker)
        {
            this.LoadProject(moniker);
        }

        /// <summary>
        /// Load the file name sent and save the file info if the load is successful
        /// </summary>
        /// <param name="moniker">Library moniker.</param>
        private void LoadProject(string moniker)
        {
            var file = new FileInfo(moniker);
            this.fileInfo = file;
        }

        /// <summary>
        /// Loads the specified moniker.
        /// </summary>
        public void Load()
        {
        }

        /// <summary>
        /// Handles save with a new moniker
        /// </summary>
        /// <param name="moniker">The moniker.</param>
        public void Save(string moniker)
        {
            var file = new FileInfo(moniker);
            this.fileInfo = file;
            this.Save();
        }

        /// <summary>
        /// Saves the document.
        /// </summary>
        public void Save()
        {
            this.SaveWithLostFocus();
        }

        /// <summary>
        /// Converts a string representation to the corresponding id object:
        /// </summary>
        /// <param name="stringId">A textual representation of an id.</param>
        /// <returns>The id object.</returns>
        public IAcfPersistId DeserializeId(string stringId)
        {
            return null;
        }

        public void OnBeforeDebugLaunch()
        {
        }

        public IAcfConfiguration CreateConfiguration()
        {
            return null;
        }

        /// <summary>
        /// Closes trend windows when the project is being closed.
        /// </summary>
        internal void CloseTrendWindows()
        {
            // Test automation DLLs are released before trend windows close when running under
            // TestComplete.
            if (TestCompleteHelper.IsTestCompleteMode())
            {
                TestCompleteHelper.FreeTestCompleteDLLs();
            }

            foreach (var trendNode in this.TrendNodes)
            {
                trendNode.CloseWindow();
            }
        }

        /// <summary>
        /// Ignores name changes; the library has no name of its own.
        /// </summary>
        /// <param name="newName">The new name.</param>
        protected override void SetNameCore(string newName)
        {
        }

        /// <summary>
        /// Gets the name of the library.
        /// </summary>
        /// <returns>An empty string.</returns>
        protected override string GetNameCore()
        {
            return string.Empty;
        }

        /// <summary>
        /// Handles saving where the name field must have losed focus
        /// </summary>
        private void SaveWithLostFocus()
        {
            // Moving focus off a text box commits any pending edit through its binding before
            // nodes are told to save.
            if (Keyboard.FocusedElement is TextBox)
            {
                (Keyboard.FocusedElement as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }            

            this.SaveProject();
        }

        /// <summary>
        /// Entrance for project saving
        /// </summary>
        private void SaveChildNodes()
        {
            // Do trend project save(leaving Analyzer file for atomic save)
            TrendNodeSerializer nodeSerializer = new TrendNodeSerializer();

            // The trend project is found by its TrendingLib CAM project; if it is missing only stale
            // node files are cleaned.
            IAcfProject trendProject = null;
            foreach (var project in VSPackageHelper.GetSolution().Projects)
            {
                if (project.CamProject?.GetType() == typeof(TrendingLib))
                {
                    trendProject = project;
                    break;
                }
            }

            if (trendProject != null)
            {
                IAcfTreeNode trendTreeNode = trendProject.FindTreeNode(trendProject.CamProject);
                nodeSerializer.SaveProject(trendTreeNode);
            }

            // Files of deleted nodes are removed after the remaining nodes are written.
            nodeSerializer.CleanDeleteNodeFiles();
        }

        /// <summary>
        /// Handles saving
        /// </summary>
        private void SaveProject()
        {
            // The dirty flag is cleared before nodes are notified, so a node that marks the
            // project dirty again during its save keeps it dirty.
            IsDirty = false;
            this.SaveChildNodes();
            this.NotifyLibrarySaved();
        }

        /// <summary>
        /// Handles notifying saving to trend nodes
        /// </summary>
        private void NotifyLibrarySaved()
        {
            foreach (var node in this.TrendNodes)
            {
                node.SaveRequested();
            }
        }

        /// <summary>
        /// Finds all open Trend projects and adds their configs to a collection.
        /// </summary>
        /// <returns>Configs open in all trend projects.</returns>
        private IAcfCollection<IAcfConfiguration> GetConfigurations()
        {
            // A new collection is built on every call, so results reflect the solution's current
            // tree nodes.
            this.configs = new AcfCollection<IAcfConfiguration>();
            
            ////Find all trend projects
            var projects = VSPackageHelper.GetSolution().Projects;
            IAcfProject trendProject = null;
            foreach (var project in projects)
            {
                var camProject = project.CamProject;
                
                // When several projects use TrendingLib, the last one in the solution is the one
                // read.
                if (camProject.GetType() == typeof(TrendingLib))
                {
                    trendProject = project;
                }
            }

            if (trendProject == null)
            {
                return this.configs;
            }

            //// Trend projects should only have 1 children
            var trendTreeNode = trendProject.FindTreeNode(trendProject.CamProject);

            foreach (var node in trendTreeNode.Nodes)
            {
                // Only child nodes that are configurations are collected; other node kinds are
                // skipped.
                var config = node as IAcfConfiguration;
                if (config != null)
                {
                    this.configs.Add(config);
                }
            }

            return this.configs;
        }
    }
}
