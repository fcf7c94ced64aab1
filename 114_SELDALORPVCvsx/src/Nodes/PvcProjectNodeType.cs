/*
 * Describes the project node type: it builds PvcProjectNode instances for the tree and supplies
 * its default style and context-menu identifiers from VSCT.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.ProjectType.TreeNodes; 


namespace SELDALOR.PVC.vsx.Nodes
{
    [Guid("86389958-dd40-40fe-9aef-7af661668b92")]
    public class PvcProjectNodeType : NodeTypeProject {
        public PvcProjectNodeType() {
           
        }


        public override Guid StyleDefault {
            get {
                return VSCT.GuidPvcProjectStyle;             
            }
        }

        /// <summary>
        /// Each call returns a new node, so every project shown gets its own instance.
        /// </summary>
        public override AcfTreeNode CreateAcfTreeNode() {
            return new PvcProjectNode();
        }

        /// <summary>
        /// This command-set Guid and ContextMenuId together name the menu shown for project nodes.
        /// </summary>
        public override System.Guid ContextMenuGuid {
            get { return VSCT.GuidPvcProjectMenuCmdSet; }
        }

        public override int ContextMenuId {
            get { return VSCT.IdmxPvcProjectNode; }
        }
    }   
}
