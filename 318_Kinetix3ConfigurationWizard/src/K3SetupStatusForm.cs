#region

using System;
using System.Windows.Forms;

#endregion

namespace Kinetix3_Configuration_Wizard
{
    public partial class K3SetupStatusForm : Form
    {
        # region variables
        /// <summary>
        /// Set while the tree is filled or saved, so AfterCheck ignores those changes and does not
        /// cascade.
        /// </summary>
        private bool m_isInitFlag;
        /// <summary>
        /// True while a child's change is updating its parent, so the parent's AfterCheck does not
        /// push its new state back onto every child.
        /// </summary>
        private bool m_isChildNode;
        /// <summary>
        /// True while a parent is copying its state to its children, so each child's AfterCheck
        /// does not recompute the parent.
        /// </summary>
        private bool m_isParentNode;
        private K3Page m_currentPage;
        # endregion

        # region initialization
        public K3SetupStatusForm(K3Page page)
        {
            InitializeComponent();

            Text = My.Resources.Resources.StatusSetup;
            OkBton.Text = My.Resources.Resources.OK;
            CancelBtn.Text = My.Resources.Resources.Cancel;

            m_currentPage = page;
            InitTreeViewStatus();

        }//end of proc:K3SetupStatusForm

        /// <summary>
        /// Only ticks nodes; a hidden parameter leaves its node unchecked, and its children are
        /// then not visited. Tree children pair with group members by index, so this recurses only
        /// when the counts match.
        /// </summary>
        private void InitTreeViewNode(TreeNode node, K3Parameter param)
        {
            if (param.IsHidden == false)
            {
                node.Checked = true;
                // Exact type match: a subclass of K3ParameterGroup is treated as a single item.
                if (param.GetType() == typeof(K3ParameterGroup))
                {
                    if (node.Nodes.Count == ((K3ParameterGroup)param).GroupMembers.Count)
                    {
                        for (int i = 0; i < ((K3ParameterGroup)param).GroupMembers.Count; i++)
                        {
                            InitTreeViewNode(node.Nodes[i], ((K3ParameterGroup)param).GroupMembers[i]);
                        }//end for:While is Child
                    }//End If

                }

            }
        }//end procedure:InitTreeViewNode
        

        private void InitTreeViewStatus()
        {
            m_isInitFlag = true;
            // If the page has fewer statuses than top-level nodes, nothing is ticked.
            if (m_currentPage.K3Statuses.Count >= StatusTreeView.Nodes.Count)
            {
                for (int i = 0; i < StatusTreeView.Nodes.Count; i++)
                {
                    InitTreeViewNode(StatusTreeView.Nodes[i], m_currentPage.K3Statuses[i]);
                }
            }

            m_isInitFlag = false;
        }//end of proc:InitTreeViewStatus


        /// <summary>
        /// A parent stays checked while at least one child is checked.
        /// </summary>
        private void ProcessNodeGroup(TreeNode node, bool bCheck)
        {

            if (bCheck == true)
            {
                node.Checked = true;
                return;
            }

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (node.Nodes[i].Checked)
                {
                    node.Checked = true;  //one node is checked, so the parent node is checked
                    return;
                }
            }

            node.Checked = false; //no node is checked, so the parent node unchecked
            return;

        }//end of proc:ProcessNodeGroup


        private void StatustreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_isInitFlag == true)
            {
                return;
            }

            if (e.Node.Nodes.Count != 0)  // is Parent
            {
                if (m_isChildNode)
                    return;
                m_isParentNode = true;//the event is raised by programming
                for (int i = 0; i < e.Node.Nodes.Count; i++)
                {
                    e.Node.Nodes[i].Checked = e.Node.Checked;
                }//end for:While is Child

                m_isParentNode = false;
                return;
            }//End If

            if (m_isParentNode)
                return;

            if (e.Node.Parent != null)
            {

                m_isChildNode = true;
                ProcessNodeGroup(e.Node.Parent, e.Node.Checked);
                m_isChildNode = false;


            }//end:if not null

        }//end of proc:statustreeView_AfterCheck

        private bool SetSatusItemHidden(TreeNode node, K3Parameter param)
        {
            bool bChanged = false;
            // Equal values mean the tick and the hidden flag disagree, so the flag is flipped.
            if (node.Checked == param.IsHidden)
            {
                param.IsHidden = !(node.Checked);
                bChanged = true;
            }
            if (param.GetType() == typeof(K3ParameterGroup))
            {
                if (node.Nodes.Count == ((K3ParameterGroup)param).GroupMembers.Count)
                {
                    for (int i = 0; i < ((K3ParameterGroup)param).GroupMembers.Count; i++)
                    {
                        // Every child is visited even after a change is found, so no update is
                        // skipped.
                        bool bChild = SetSatusItemHidden(node.Nodes[i], ((K3ParameterGroup)param).GroupMembers[i]);
                        if (bChanged == false)
                            bChanged = bChild;
                    }
                }
            }
            return bChanged;
        }

        /// <summary>
        /// Nothing is saved unless the page holds at least as many statuses as the tree has top-level nodes.
        /// </summary>
        private bool SetStatusListHidden()
        {
            bool bChanged = false;
            m_isInitFlag = true;
            if (m_currentPage.K3Statuses.Count >= StatusTreeView.Nodes.Count)
            {
                for (int i = 0; i < StatusTreeView.Nodes.Count; i++)
                {
                    bool bChild = SetSatusItemHidden(StatusTreeView.Nodes[i], m_currentPage.K3Statuses[i]);
                    if (bChanged == false)
                        bChanged = bChild;
                }
            }
            m_isInitFlag = false;
            return bChanged;
        }//end of proc:setStatusListHidden
        # endregion

        # region events

        /// <summary>
        /// when click ok button, change the selected property values 
        /// if any change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (SetStatusListHidden())
            {
                // The page is refreshed only when some visibility flag actually changed.
                m_currentPage.SetupStatusHidden();
            }
            Close();

        }//end of function:okBton_Click
        # endregion

        
    }//end of class:K3SetupStatusForm

}//End of Namespace
