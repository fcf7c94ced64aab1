using System.Windows.Forms;

namespace RADrvWizardControls
{
    public partial class RADrvAPIForm
    {
        /// <summary>The wizard form and the page that hold a control (either is null when the
        /// control is not placed in one).</summary>
        public static void GetWizardAPIFormAndPage(Control control, out RADrvAPIForm form, out WizardPage page)
        {
            page = null;
            for (Control c = control; c != null && page == null; c = c.Parent)
                page = c as WizardPage;
            form = ParameterControl.FindWizard(control);
        }

        /// <summary>Drops every cached parameter, so the next reads come from the drive.</summary>
        public void ClearCachedParameters()
        {
            cache.Clear();
        }
    }

    public partial class TreeWizardForm
    {
        /// <summary>The navigation tree's node of a page, or null.</summary>
        public TreeNode FindWizardPageTreeNode(WizardPage page)
        {
            foreach (TreeNode node in wizNavTreeView.Nodes)
                if (node.Tag == page) return node;
            return null;
        }

        /// <summary>The node of the page after a node's page, or null after the last page.</summary>
        public TreeNode GetNextWizardPageTreeNode(TreeNode node)
        {
            return node == null ? null : node.NextNode;
        }

        /// <summary>Shows the page of a navigation tree node.</summary>
        public void SetCurrentPage(TreeNode node)
        {
            if (node != null) SetCurrentPage(node.Tag as WizardPage);
        }
    }
}
