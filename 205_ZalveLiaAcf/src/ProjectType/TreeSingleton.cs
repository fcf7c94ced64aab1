/*
 * Process-wide holder for the tree's shared services. It holds the node-type service, a style
 * service with one registered icon per node style, the solution listener, the DTE automation
 * object, the document manager, the current solution and an image offset. The static instance is
 * created with a node service only. Setting ServiceProvider creates the style service and
 * registers styles. InitSolutionListener and Dte both read the provider, so it must be set first.
 * Dispose releases only the style service.
 */
namespace ZalveLia.Acf.ProjectType
{
    using System;
    using EnvDTE;
    using Microsoft.VisualStudio.Shell.Interop;
    
    using ZalveLia.Acf.Core.Authoring;
    using
    Mngr = ZalveLia.Acf.ProjectType.Nodes.AcfProjectManager;
    using ZalveLia.Acf.VsxBase.Hierarchy;
    using ZalveLia.Acf.VsxBase.Utility;
    using ZalveLia.Acf.VsxBase.Visitor;
    using Conc = ZalveLia.Acf.ProjectType.Concrete;
    using Viewpoints = ZalveLia.Acf.Globalization.Viewpoints;

    /// <summary>
    /// Reached through the static Instance, because the constructor is private.
    /// </summary>
    public class TreeSingleton : IDisposable
    {
        /// <summary>
        /// Created eagerly when the type is first used, before any service provider is available.
        /// </summary>
        public static TreeSingleton Instance = new TreeSingleton();

        private IServiceProvider _serviceProvider;
        private IAcfDocumentManager _docsManager;
        private int _imageOffset;
        private AcfSolutionListener _solutionListener;
        private Conc.AcfTreeNodeService _service;
        private ZalveLia.Acf.ProjectType.Concrete.AcfSolution _solution;
        private DTE _dte;
        private ZalveLia.Acf.ProjectType.Concrete.AcfStyleService _styleService;

        /// <summary>
        /// Only the node service exists at this point; ServiceProvider is null until a caller sets
        /// it.
        /// </summary>
        private TreeSingleton()
        {
            _service = new Conc.AcfTreeNodeService();
        }

        public IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
            // Each assignment builds a new AcfStyleService for the given provider and registers
            // every node style on it. Setting the provider again leaves StyleService pointing at a
            // freshly filled instance.
            set
            {
                _serviceProvider = value;
                _styleService = new Conc.AcfStyleService(_serviceProvider);

                // styles
                _styleService.RegisterStyle(Styles.ProjectDefault, "Project node default", string.Empty, Ressources.TreeIcons.Project);
                _styleService.RegisterStyle(Styles.ConfigDefault, "Configuration node default", string.Empty, Ressources.TreeIcons.Device);
                _styleService.RegisterStyle(Styles.ConfigSelected, "Configuration node selected", string.Empty, Ressources.TreeIcons.Group);
                _styleService.RegisterStyle(Styles.ConfigExpanded, "Configuration node open", string.Empty, Ressources.TreeIcons.Folder);
                _styleService.RegisterStyle(Styles.ResourceDefault, "Resource node default", string.Empty, Ressources.TreeIcons.Resource);
                _styleService.RegisterStyle(Styles.ProgramsDefault, "Programs node default", string.Empty, Ressources.TreeIcons.Programs);
                _styleService.RegisterStyle(Styles.ProgramDefault, "Program node default", string.Empty, Ressources.TreeIcons.Program);
                _styleService.RegisterStyle(Styles.InterruptsDefault, "Interrupts node default", string.Empty, Ressources.TreeIcons.Programs);
                _styleService.RegisterStyle(Styles.FunctionsDefault, "Functions node default", string.Empty, Ressources.TreeIcons.Functions);
                _styleService.RegisterStyle(Styles.FunctionDefault, "Function node default", string.Empty, Ressources.TreeIcons.Function);
                _styleService.RegisterStyle(Styles.FunctionBlocksDefault, "Functions blocks node default", string.Empty, Ressources.TreeIcons.FunctionBlocks);
                _styleService.RegisterStyle(Styles.FunctionBlockDefault, "Function block node default", string.Empty, Ressources.TreeIcons.FunctionBlock);
                _styleService.RegisterStyle(Styles.FolderDefault, "Folder node default", string.Empty, Ressources.TreeIcons.Folder);
                _styleService.RegisterStyle(Styles.FolderExpanded, "Folder node expanded", string.Empty, Ressources.TreeIcons.FolderOpen);
                _styleService.RegisterStyle(Styles.ProjectViews, "Project views node expanded", string.Empty, Ressources.TreeIcons.Views);
                _styleService.RegisterStyle(Styles.DataTypes, "Data types", string.Empty, Ressources.TreeIcons.DataTypes);
                _styleService.RegisterStyle(Styles.Library, "Library", string.Empty, Ressources.TreeIcons.Lib);
                _styleService.RegisterStyle(Styles.DependenciesClose, "DependenciesClose", string.Empty, Ressources.TreeIcons.ReferencesClose);
                _styleService.RegisterStyle(Styles.DependenciesOpen, "DependenciesOpen", string.Empty, Ressources.TreeIcons.ReferencesOpen);
                _styleService.RegisterStyle(Styles.Depencency, "Depencency", string.Empty, Ressources.TreeIcons.Reference);
                _styleService.RegisterStyle(Styles.DepencencyBad, "DepencencyBad", string.Empty, Ressources.TreeIcons.ReferenceBad);
                _styleService.RegisterStyle(Styles.VariableGroupsDefault, "VariableGroups node default", string.Empty, Ressources.TreeIcons.Folder);
                _styleService.RegisterStyle(Styles.VariableGroupDefault, "VariableGroup node default", string.Empty, Ressources.TreeIcons.DictionaryIcon);
            }
        }

        /// <summary>
        /// Creates a new listener and initializes it with the current provider. Calling this before
        /// ServiceProvider is set passes null.
        /// </summary>
        public void InitSolutionListener()
        {
            // listeners
            _solutionListener = new AcfSolutionListener(_serviceProvider);
            _solutionListener.Initialize();
        }

        /// <summary>
        /// Looked up from the service provider on first read and cached. If the lookup returns
        /// null, nothing is cached and the next read asks again.
        /// </summary>
        public DTE Dte
        {
            get
            {
                if (_dte == null)
                {
                    _dte = ServiceProvider.GetService(typeof(DTE)) as DTE;
                }
                return _dte;

            }
        }

        public IAcfDocumentManager DocsManager
        {
            get { return _docsManager; }
            set { _docsManager = value; }
        }

        public Conc.AcfSolution Solution
        {
            get { return _solution; }
            set { _solution = value; }
        }

        public int ImageOffset
        {
            get { return _imageOffset; }
            set { _imageOffset = value; }
        }
        public Conc.AcfTreeNodeService Service
        {
            get { return _service; }
        }
        public Conc.AcfStyleService StyleService
        {
            get { return _styleService; }
        }

        /// <summary>
        /// Disposes the style service only. The solution listener, the node service and the cached
        /// DTE are kept.
        /// </summary>
        public void Dispose()
        {
            if(_styleService != null)
            {
            _styleService.Dispose();
        }
    }
}
}
