namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// The project as a part of the ACF model (the hierarchy that a tree node belongs to), its
    /// items, its source-control state and the add-item wizards.
    /// </summary>
    public abstract partial class ProjectManager : ZalveLia.Acf.IAcfPart
    {
        private readonly object _syncRoot = new object();

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        /// <summary>Every node of the project below its root, depth first.</summary>
        public IEnumerable<HierarchyNode> ManagedItems
        {
            get
            {
                var pending = new Stack<HierarchyNode>();
                pending.Push(HierarchyRoot);
                while (pending.Count > 0)
                {
                    HierarchyNode node = pending.Pop();
                    for (int i = node.Children.Count - 1; i >= 0; i--)
                    {
                        yield return node.Children[i];
                        pending.Push(node.Children[i]);
                    }
                }
            }
        }

        /// <summary>True when the source-control provider controls the project file.</summary>
        public bool IsUnderSourceControl()
        {
            IVsSccManager2 manager = GetService(typeof(SVsSccManager)) as IVsSccManager2;
            if (FileName == null || manager == null)
            {
                return false;
            }
            VsStateIcon[] glyphs = new VsStateIcon[1];
            uint[] status = new uint[1];
            if (ErrorHandler.Failed(manager.GetSccGlyph(1, new[] { FileName }, glyphs, status)))
            {
                return false;
            }
            return status[0] != (uint)__SccStatus.SCC_STATUS_NOTCONTROLLED;
        }

        /// <summary>
        /// Runs the add-item wizard named by the .vsz file for the node's folder through the
        /// shell's automation model.
        /// </summary>
        protected virtual VSADDRESULT RunWizard(HierarchyNode parentNode, string itemName, string wizardToRun, IntPtr dlgOwner)
        {
            EnvDTE.DTE dte = GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
            if (dte == null)
            {
                return VSADDRESULT.ADDRESULT_Failure;
            }
            string location = parentNode.FolderInfo != null ? parentNode.FolderInfo.FullName : System.IO.Path.GetDirectoryName(FileName);
            object[] contextParams = new object[]
            {
                EnvDTE.Constants.vsWizardAddItem, ProjectName, null, location, itemName,
                System.IO.Path.GetDirectoryName(dte.FullName), false
            };
            EnvDTE.wizardResult result = dte.LaunchWizard(wizardToRun, ref contextParams);
            return result == EnvDTE.wizardResult.wizardResultSuccess ? VSADDRESULT.ADDRESULT_Success
                : result == EnvDTE.wizardResult.wizardResultCancel ? VSADDRESULT.ADDRESULT_Cancel : VSADDRESULT.ADDRESULT_Failure;
        }
    }
}
