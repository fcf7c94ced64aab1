using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase;
using ZalveLia.Acf.VsxBase.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using ZalveLia.Acf.VsxBase.Hierarchy;
namespace ZalveLia.Acf.ProjectType.Concrete
{
	/// <summary>
	/// This class represent the solution
	/// </summary>
	public class AcfSolution : AcfElement , IAcfSolution2
	{
		private Microsoft.VisualStudio.Shell.Interop.IVsSolution _vsSolution;
		private System.ComponentModel.ISite _site;
		private IServiceProvider _provider;
		private object _syncRoot = new object();
		private AcfProjectCollection _projects;
		private Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchyWindow2 _window;
		private List<HierarchyNodeWrapper> _cuttedNodes = new List<HierarchyNodeWrapper>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="provider">The service provider</param>
		/// <param name="vsSolution">The Visual Studio solution</param>
		public AcfSolution(IServiceProvider provider , Microsoft.VisualStudio.Shell.Interop.IVsSolution vsSolution)
		{
			this._provider = provider;
			this.Site = provider.GetService(typeof(IAcfShell)) as System.ComponentModel.ISite;
			this._vsSolution = vsSolution;

			this._projects = new AcfProjectCollection(this);

			this.PostInitializeChild(_projects);
		}

		#region IAcfSolution Members

		/// <summary>
		/// Gets or sets the site
		/// </summary>
		public ISite Site
		{
			get
			{
				return _site;
			}
			set
			{
				_site = value;
			}
		}

		/// <summary>
		/// Gets the file info of the solution
		/// </summary>
		public FileInfo FileInfo
		{
			get
			{
				string strSolutionDirectory = null;
				string strSolutionFile = null;
				string strUserOptsFile = null;

				// The solution file path is empty when no solution file exists yet, so this getter
				// returns null and Name and FullName fall back to an empty string.
				_vsSolution.GetSolutionInfo(out strSolutionDirectory, out strSolutionFile, out strUserOptsFile);

				if (!string.IsNullOrEmpty(strSolutionFile))
				{
					return new FileInfo(strSolutionFile);
				}

				return null;
			}
		}

		/// <summary>
		/// Close the solution. It closes all the documents
		/// </summary>
		public void Close()
		{
			// Each project's document is closed before the collection is cleared, since once it is
			// cleared the documents can no longer be reached.
			foreach (IAcfProject acfProject in this.Projects)
			{
				IAcfDocument acfDocument = acfProject.CamProject as IAcfDocument;
				if (acfDocument != null) acfDocument.Close();
			}

			this.Projects.Clear();
			this.CuttedNodes.Clear();
		}

		/// <summary>
		/// Gets the name of the solution
		/// </summary>
		public string Name
		{
			get
			{
				if (FileInfo != null) return FileInfo.Name;
				return string.Empty;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Gets the full name of the file
		/// </summary>
		public string FullName
		{
			get
			{
				if (FileInfo != null) return FileInfo.FullName;
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets a flag that indicate if the current element represents an alias
		/// </summary>
		public bool IsAlias
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region IServiceProvider Members

		/// <summary>
		/// Gets a service for this instance
		/// </summary>
		/// <param name="serviceType">The service type</param>
		/// <returns>Returns a service if the site is not null</returns>
		public object GetService(Type serviceType)
		{
			if (this._site != null) return this._site.GetService(serviceType);

			return null;
		}

		#endregion

		/// <summary>
		/// Gets/Sets the node of the project that will be loaded
		/// </summary>
		internal IAcfTreeNode BeforeLoadProject { get; set; }
		#region IAcfSolution2 Members

		/// <summary>
		/// Gets the collection of child projects
		/// </summary>
		public IAcfCollection<IAcfProject> Projects
		{
			get { return _projects; }
		}

		/// <summary>
		/// Get the startup projects for the current solution
		/// </summary>
		/// <returns>Returns the startup projects</returns>
		public IEnumerable<IAcfProject> GetStartupProjects()
		{
			Collection<IAcfProject> collection = new Collection<IAcfProject>();

			EnvDTE.DTE dte = _provider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
			EnvDTE.SolutionBuild solutionBuild = dte.Solution.SolutionBuild;

			List<string> names = new List<string>();
			// StartupProjects is a COM array of project unique names, copied here into a list of
			// strings so it can be matched against each project's UniqueName.
			foreach (string id in (Array)solutionBuild.StartupProjects)
			{
				names.Add(id);
			}

			// DTE project collections are 1-based, so index i reaches item i + 1.
			for (int i = 0; i < dte.Solution.Projects.Count; i++)
			{
				EnvDTE.Project project = dte.Solution.Projects.Item(i + 1);
				if (names.Contains(project.UniqueName))
				{
					// Only projects whose automation object is a HierarchyNodeWrapper are
					// returned, so startup projects of other project types are skipped.
					HierarchyNodeWrapper wrapper = project.Object as HierarchyNodeWrapper;

					if (wrapper != null)
					{
						collection.Add(wrapper.AcfNode.Selection.Project);
					}
				}
			}
			return collection;
		}

		/// <summary>
		/// Finds the tree node by searching into the projects
		/// </summary>
		/// <param name="element">The specified element</param>
		/// <returns>Returns a tree node</returns>
		public IAcfTreeNode FindTreeNode(IAcfElement element)
		{
			foreach (IAcfProject project in this.Projects)
			{
				IAcfTreeNode treeNode = project.FindTreeNode(element);
				if (treeNode != null) return treeNode;
			}

			// A project that is still loading is not in Projects yet, so its pending node is
			// matched by reference against the element being looked for.
			if (this.BeforeLoadProject != null && 
				this.BeforeLoadProject.Selection != null &&
				object.ReferenceEquals(element , this.BeforeLoadProject.Selection.CamProject)) return this.BeforeLoadProject;

			return null;
		}

		public IEnumerable<IAcfTreeNode> GetTreeNodes()
		{
		    return Projects.OfType<AcfProject>().SelectMany(project => project.GetTreeNodes());
		}

	    /// <summary>
		/// Find the project for the specified element. The project represent the root node of the element
		/// </summary>
		/// <param name="element">The element</param>
		/// <returns>Returns the top level project</returns>
		public EnvDTE.Project FindProject(IAcfElement element)
		{
			foreach (IAcfProject project in this.Projects)
			{
				IAcfTreeNode treeNode = project.FindTreeNode(element);
				if (treeNode != null)
				{
					// The automation object of the hierarchy root is returned, not the node
					// itself, so the caller gets the top-level project even for a nested element.
					EnvDTE.Project emptyProject = ((AcfTreeNode)treeNode).ProjectMgr.HierarchyRoot.GetAutomationObject() as EnvDTE.Project;
					return emptyProject;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the VsSolution object
		/// </summary>
		internal Microsoft.VisualStudio.Shell.Interop.IVsSolution2 VsSolution
		{
			get
			{
				return (Microsoft.VisualStudio.Shell.Interop.IVsSolution2)_vsSolution;
			}
		}

		/// <summary>
		/// Contains a collection of the previous cutted nodes
		/// </summary>
		public List<HierarchyNodeWrapper> CuttedNodes
		{
			get { return _cuttedNodes; }
		}

		/// <summary>
		/// Gets the window object
		/// </summary>
		public Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchyWindow2 Window
		{
			get
			{
				if (this._window == null)
				{
					// The window is looked up once, on first use, and cached in _window.
					Guid guid = new Guid("{3AE79031-E1BC-11D0-8F78-00A0C9110057}");
					Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = null;

					this._window = Microsoft.VisualStudio.Shell.VsShellUtilities.GetUIHierarchyWindow(TreeSingleton.Instance.ServiceProvider, guid) as Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchyWindow2;
				}

				return _window;
			}
		}

		/// <summary>
		/// Add the cutted node
		/// </summary>
		/// <param name="node">The node</param>
		internal void AddCuttedNode(HierarchyNodeWrapper node)
		{
			// The first cut item replaces any earlier cut highlight; each further item adds to it,
			// so the flag depends on whether the list is empty before this node is added.
			Microsoft.VisualStudio.Shell.Interop.EXPANDFLAGS flag = _cuttedNodes.Count == 0 ? Microsoft.VisualStudio.Shell.Interop.EXPANDFLAGS.EXPF_CutHighlightItem : Microsoft.VisualStudio.Shell.Interop.EXPANDFLAGS.EXPF_AddCutHighlightItem;

			if (this.Window != null)
			{
				// The highlight is applied before the node is added to the list; if ExpandItem
				// fails, the exception leaves the list unchanged.
				Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(this.Window.ExpandItem((Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy)node.ManagerNode, (uint)node.HierarchyId, flag));
			}
			_cuttedNodes.Add(node);
		}

		/// <summary>
		/// Clears all the cutted nodes
		/// </summary>
		internal void ClearCuttedNodes()
		{
			foreach (HierarchyNodeWrapper wrapper in _cuttedNodes)
			{
				if (this.Window != null)
				{
					// The result of ExpandItem is not checked here, so one failed un-highlight
					// does not stop the rest of the list from being cleared.
					this.Window.ExpandItem((Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy)wrapper.ManagerNode, (uint)wrapper.HierarchyId, Microsoft.VisualStudio.Shell.Interop.EXPANDFLAGS.EXPF_UnCutHighlightItem);
				}
			}

			_cuttedNodes.Clear();
		}

		/// <summary>
		/// Gets the active configuration name for the specified element
		/// </summary>
		/// <param name="element">The element</param>
		/// <returns>Returns the configuration name for the specified element</returns>
		public string GetActiveConfigurationName(IAcfElement element)
		{
			if (element == null) throw new ArgumentNullException("element");

			EnvDTE.Project project = this.FindProject(element);

			if (project != null)
			{
				string configurationName = string.Empty;
				if (project.ConfigurationManager != null)
				{
					// When the project's ActiveConfiguration throws a COMException, the name of
					// the solution's active configuration is used instead, but only while the
					// solution holds projects.
					try
					{
						EnvDTE.Configuration configuration = project.ConfigurationManager.ActiveConfiguration;
						if (configuration != null) configurationName = configuration.ConfigurationName;
					}
					catch (COMException)
					{
						EnvDTE.DTE dte = TreeSingleton.Instance.Dte;

						if (dte.Solution.Count != 0)
						{
							EnvDTE.SolutionConfiguration configuration = dte.Solution.SolutionBuild.ActiveConfiguration;
							if (configuration != null) configurationName = configuration.Name;
						}
					}
				}

				return configurationName;
			}

			return string.Empty;
		}

		/// <summary>
		/// Notify that the location is changed
		/// </summary>
		public void NotifyLocationChanged()
		{
			base.NotifyPropertyChanged("Location");
		}

		/// <summary>
		/// Notify that the location is changing
		/// </summary>
		public void NotifyLocationChanging()
		{
			base.NotifyPropertyChanging("Location");
		}
		public string GetActivePlatformName(IAcfElement element)
		{
			if (element == null) throw new ArgumentNullException("element");

			EnvDTE.Project project = this.FindProject(element);

			// Unlike GetActiveConfigurationName, ConfigurationManager and ActiveConfiguration are
			// not checked for null here.
			if (project == null) return string.Empty;

			return project.ConfigurationManager.ActiveConfiguration.PlatformName;
		}

		/// <summary>
		/// Gets the project file name for the specified element
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public string GetProjectFileName(IAcfElement element)
		{
			// A null element gives an empty string here rather than an exception.
			string projectFileName = string.Empty;

			if (element != null)
			{
				EnvDTE.Project project = this.FindProject(element);
				if (project != null) projectFileName = project.FileName;
			}
			return projectFileName;
		}
		#endregion
	}
}
