/*
 * Creates the project manager for this project type. Each CreateProject call builds a new
 * AcfProjectManager and sites it with the OLE service provider it gets from the package. The
 * constructor keeps that package as well as passing it to the base factory.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;

namespace ZalveLia.Acf.ProjectType.Nodes
{
    [System.Runtime.InteropServices.Guid("A6F45E2C-46AC-4E2B-9F75-4E058226B5AB")]
    public class AcfProjectFactory : ZalveLia.Acf.VsxBase.Project.ProjectFactory
    { 
        #region Private Variables
        private AcfVsxPackage package;
        #endregion
         
        public AcfProjectFactory(AcfVsxPackage package)
            : base(package)
        {
            this.package = package;  
        }

        protected override ZalveLia.Acf.VsxBase.Hierarchy.ProjectManager CreateProject()
        {
            AcfProjectManager projMgr = new AcfProjectManager();
            projMgr.SetSite((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)((System.IServiceProvider)package).GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)));
            return projMgr;
        }
    }
}
