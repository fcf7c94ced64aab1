/*
 * Supplies the project-level tree node, whose property query returns null, so no property object
 * is offered for it.
 */
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.TreeNodes; 
using ZalveLia.Acf.VsxBase.Utility;

namespace SELDALOR.PVC.vsx.Nodes {
    public class PvcProjectNode : NodeProject {

        public override object GetPropertyObject() {
            return null;    // PVC doesn't do project-level property settings  
        }


    }
}
