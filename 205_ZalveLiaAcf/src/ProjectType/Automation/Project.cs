using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using OleConstants = Microsoft.VisualStudio.OLE.Interop.Constants;
using ZalveLia.Acf.VsxBase.Automation;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.ProjectType.Nodes;

namespace ZalveLia.Acf.ProjectType.Automation
{
    /// <summary>
    /// Implementation of OAProject class.
    /// Implementation of each function is intentionally left as basic as possible.
    /// You can aggregate any existing object that is already supporting interop and that
    /// translate the object model of the base type to automation.
    /// Project 'Project' has to implement IVsProjectBuildSystem interface if implementing this interface is not done the subclass that support aggregation of ProjectNode class.
    /// This object is returned by the property 'Project' of ProjectNode.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class Project : OAProject
    {
		//===========================================================================
        #region ctor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="manager"></param>
        public Project(ProjectManager manager)
            : base(manager)
        {
        }

        #endregion

		//===========================================================================
        #region overridden properties

        public override EnvDTE.ProjectItems ProjectItems
        {
            get
            {
                // The project's item collection is rooted at the hierarchy root, so top-level
                // automation calls list the root's children.
                return new ProjectItems(this, ((HierarchyManager)this.Project).HierarchyRoot as HierarchyNodeWrapper);
            }
        }

        public override Properties Properties
        {
            get
            {
                // The properties are built anew on each read from the hierarchy root, so no object
                // is kept between calls.
                return new OAProperties(((HierarchyManager)this.Project).HierarchyRoot);
            }
        }
        #endregion
    }
}
