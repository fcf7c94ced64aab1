/*
 * Opens the dependency tree editor for a variable. ShowDependencyTree turns the variable into its
 * AAM viewpoint, requires a dependency tree builder service, and asks through the running document
 * table to save documents. It then finds or creates the dependency tree node beneath the node
 * holding the variable's collection provider. If that node's document is already open it is
 * reloaded, and the node's default action then shows the editor. Missing services, a missing node
 * or a cancelled save give false; any other save failure is thrown.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Aam.Dependencies;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.DependencyTree
{
    ///<summary>
    /// Dependency Tree service
    ///</summary>
    public class DependencyTreeService : IWbDependencyTreeService
    {
        #region Public properties

        /// <summary>
        /// Marked obsolete as an error, so any code that uses it fails to compile; the getter
        /// returns null.
        /// </summary>
        [Browsable(false)]
        [Obsolete("Not implemented. Please remove all usages of this property.", true)]
        public object SyncRoot
        {
            get { return null; }
        }

        #endregion Public properties

        #region IWbDependencyTreeService members

        #region Public methods

        /// <summary>
        /// Show dependency tree for variable
        /// </summary>
        /// <param name="acfVariable">Variable interface</param>
        /// <returns>True if dependency tree opened</returns>
        public bool ShowDependencyTree(IAcfVariable acfVariable)
        {
            // Get AAM variable.
            acfVariable = acfVariable.GetViewpoint(AcfViewpoint.Aam) as IAcfVariable;
            
            // A variable without an AAM viewpoint yields null here, and the method returns false.
            if (acfVariable != null)
            {
                // Get builder.
                var builder = acfVariable.GetService(typeof(IWbDependencyTreeBuilder)) as IWbDependencyTreeBuilder;
                // Without a dependency tree builder service for the variable, no tree is shown.
                if (builder == null)
                {
                    // Exit.
                    return false;
                }
                
                // Save documents.
                IVsRunningDocumentTable rdt;
                // Starting at S_OK lets the method continue as if saving succeeded when no running
                // document table is available.
                int save = VSConstants.S_OK;
                if ((rdt = acfVariable.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable) != null)
                {
                    // Process saving.
                    save = rdt.SaveDocuments((uint)__VSRDTSAVEOPTIONS.RDTSAVEOPT_PromptSave, null, VSConstants.VSITEMID_NIL, 0);
                }
                
                // Check operation result.
                if (save == VSConstants.S_OK || save == VSConstants.S_FALSE)
                {
                    // Select dependency tree node.
                    var solution = AcfShell.Shell.GetService(typeof(IAcfSolution)) as AcfSolution;
                    // Both S_OK and S_FALSE from the save reach this point; a missing solution
                    // service returns false.
                    if (solution != null)
                    {
                        // Retrieve instance node.
                        var treeNode = RetrieveInstanceNode(solution, acfVariable);
                        if (treeNode == null)
                        {
                            return false;
                        }

                        // Get identifier.
                        var rdMoniker = Utilities.GetVsRdtIdentifier(treeNode);

                        // Find doc.
                        uint rdKey;
                        IVsHierarchy hier;
                        uint itemId;
                        IVsPersistDocData persistDoc;
                        // Looks up the node's document in the running document table through the
                        // hierarchy's site; persistDoc is null when the document is not open.
                        VsShellUtilities.GetRDTDocumentInfo(((HierarchyNode) treeNode.HierarchyNode).ManagerNode.Site, rdMoniker, out hier, out itemId, out persistDoc, out rdKey);
                        // For a DependencyEditorView, ReloadDocData runs Load again, so an open
                        // editor shows the node's current variable before it is brought forward.
                        if (persistDoc != null)
                        {
                            // Reload document
                            persistDoc.ReloadDocData(0);
                        }
                        
                        // Show editor.
                        ((HierarchyNode) treeNode.HierarchyNode).DoDefaultAction();
                        
                        // Ok.
                        return true;
                    }
                }
                else
                {
                    // E_ABORT, the user cancelling the save prompt, falls through to return false;
                    // every other failure code is thrown by ThrowOnFailure.
                    if (save != VSConstants.E_ABORT)
                    {
                        // Ensure save.
                        ErrorHandler.ThrowOnFailure(save);
                    }
                }
            }

            // False.
            return false;
        }
        
        #endregion Public methods 

        #region Private methods

        /// <summary>
        /// Retrieve instance node for specified variable
        /// </summary>
        /// <param name="solution">VSX Explorer solution</param>
        /// <param name="variable">Variable</param>
        /// <returns>Instance tree node or null</returns>
        private static AcfTreeNode RetrieveInstanceNode(AcfSolution solution, IAcfVariable variable)
        {
            // Check.
            if (variable == null)
            {
                // Hm...
                return null;
            }

            // Get variable container.
            var variableCollectionProvider = variable.GetThreadElements<IAcfVariableCollectionProvider>().First();
            
            // Test exists node.
            var treeNode = (AcfTreeNode) solution.GetTreeNodes().FirstOrDefault(n => n.NodeType.Guid == DependencyVsct.guidDependencyTreeNode && Equals(n.Selection.Tag, variable));
            // An existing node is reused when its type is the dependency tree node type and its
            // selection tag equals the variable, so one variable gets one node. The container
            // lookup above uses First, which throws when the variable has no
            // IAcfVariableCollectionProvider.
            if (treeNode == null)
            {
                // Get container tree node.
                var parentTreeNode = (AcfTreeNode) solution.GetTreeNodes().FirstOrDefault(n => ReferenceEquals(n.Selection.Element, variableCollectionProvider));
                // The parent is the node whose selection element is that very provider instance,
                // compared by reference.
                if (parentTreeNode == null)
                {
                    // Hm...
                    return null;
                }
                
                // Get DependencyTree node factory.
                var factory = parentTreeNode.GetFactory(DependencyVsct.guidDependencyTreeNode);
                // When the parent has no dependency tree factory, treeNode stays null and the
                // caller returns false.
                if (factory != null)
                {
                    // Add node.
                    treeNode = (AcfTreeNode) factory.AddChildNode((IAcfElement) null, variable);
                }
            }
            
            // Return treenode.
            return treeNode;
        }
        
        #endregion Private methods
        
        #endregion IWbDependencyTreeService members
    }
}
