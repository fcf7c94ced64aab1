using System.Windows.Forms;

namespace JALROTIX.PVcPrjOrgPackage
{
    /// <summary>
    /// The project organizer's tree: before an edited label is taken, ValidateLabelEdit is raised
    /// with it; a handler that cancels rejects the edit (the node keeps its label) and
    /// AfterLabelEdit is not raised, so it sees only labels that passed the checks.
    /// </summary>
    public class ProjectOrganizerTree : TreeView
    {
        public delegate void ValidateLabelEditEventHandler(object sender, ValidateLabelEditEventArgs e);

        public event ValidateLabelEditEventHandler ValidateLabelEdit;

        /// <summary>Starts editing the label of the selected node.</summary>
        public void BeginEdit()
        {
            if (SelectedNode != null)
            {
                SelectedNode.BeginEdit();
            }
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            // A null label is an edit the user left without a change.
            if (e.Label != null && ValidateLabelEdit != null)
            {
                var args = new ValidateLabelEditEventArgs(e.Label);
                ValidateLabelEdit(this, args);
                if (args.Cancel)
                {
                    e.CancelEdit = true;
                    return;
                }
            }
            base.OnAfterLabelEdit(e);
        }
    }
}
