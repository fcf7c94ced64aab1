/*
 * Shows the wizard page that lists, per port, the configuration problems and failed writes left
 * after a download, and offers fixes for the one selected. OnPageShow rebuilds the tree from the
 * form's port data, skipping the host device, and tags each issue node with a TorvodexConfigInfo
 * or a new WriteFailureItem. Selecting a node fills the solution panel with controls chosen from
 * the item's failure flags. UpdateEdited then sets each node's state icon from its IsEdited flag
 * and builds up HasEdits. The buttons hand control back to the owning form to retry, finish or ask
 * for help.
 */
using System;
using System.Collections.Generic;
using RADrvWizardControls;
using ZenmeTro;
using DALMELIO.DrvAPI.Protocols.LanviNix;
using AdcAuditorWizard.WriteSolutions;

namespace AdcAuditorWizard
{
    using System.Windows.Forms;
    using WriteSolutions;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WriteErrSolPage : WizardPage
    {
        /// <summary>
        /// Owning wizard form, which supplies the port data, the validator and the retry, summary
        /// and help actions. It stays null when the parameterless constructor is used, and
        /// OnPageShow and the button handlers read it without a check.
        /// </summary>
        private AdcAuditorForm m_form;
        /// <summary>
        /// The four image constants are indices into imageList1, which is the tree's
        /// StateImageList: 0 Error, 1 Warning, 2 and 3 the same icons with a check mark for edited
        /// items.
        /// </summary>
        private const int ErrorImage = 0;
        private const int WarnImage = 1;
        private const int ErrorWCheckImage = 2;
        private const int WarnWCheckImage = 3;
        /// <summary>
        /// A port whose device reports both this product code and this revision is left out of the
        /// tree.
        /// </summary>
        private const int HostProductCode = 160;
        private const int HostProductRevision = 66;
        /// <summary>
        /// A failed message with this class, this attribute and a nonzero instance is treated as a
        /// parameter write, and a ParameterID is built for it.
        /// </summary>
        private const int ParameterObjectClass = 3;
        private const int ParameterValueAttribute = 9;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only ever set to true by UpdateEdited; OnPageShow resets it to false before rebuilding,
        /// so it means at least one issue was edited since the page was last shown.
        /// </summary>
        public bool HasEdits
        {
            get;
            set;
        }


        /// <summary>
        /// Designer constructor; m_form is left null.
        /// </summary>
        public WriteErrSolPage()
        {
            InitializeComponent();
        }

        public WriteErrSolPage(AdcAuditorForm form)
           : this()
        {
            m_form = form;
        }

        /// <summary>
        /// Walks every node of the tree depth-first, using the list as a stack, so issue nodes at
        /// any depth are reached. It relies on the tags OnPageShow sets: port nodes have no tag and
        /// are passed over. Example: an edited error gets state image 2 (ErrorWCheck), and an
        /// unedited warning gets 1.
        /// </summary>
        public  void UpdateEdited()
        {

            List<TreeNode> treeNodeStack = new List<TreeNode>();

             foreach (TreeNode n in issueTreeView.Nodes)
            {
                treeNodeStack.Add(n);
            }

            while (treeNodeStack.Count != 0)
            {
                TreeNode treeNode = treeNodeStack[treeNodeStack.Count - 1];
                treeNodeStack.RemoveAt(treeNodeStack.Count - 1);
                foreach (TreeNode n in treeNode.Nodes)
                {
                    treeNodeStack.Add(n);
                }

                TorvodexConfigInfo torvodexInfo = treeNode.Tag as TorvodexConfigInfo;
                if (torvodexInfo != null)
                {
                    if (torvodexInfo.IsError)
                    {
                        treeNode.StateImageIndex = torvodexInfo.IsEdited ? ErrorWCheckImage : ErrorImage;
                    }
                    else
                    {
                        treeNode.StateImageIndex = torvodexInfo.IsEdited ? WarnWCheckImage : WarnImage;
                    }
                    // HasEdits is only ever OR-ed here and never cleared, so one edited item keeps
                    // it true for the rest of the pass.
                    HasEdits |= torvodexInfo.IsEdited;
                }
                else
                {
                    // Failed writes are always shown as errors, so they only switch between images
                    // 0 and 2.
                    WriteFailureItem writeException = treeNode.Tag as WriteFailureItem;
                    if (writeException != null)
                    {
                        treeNode.StateImageIndex = writeException.IsEdited ? ErrorWCheckImage : ErrorImage;
                        HasEdits |= writeException.IsEdited;
                    }
                }
            }
        }

        public override void OnPageShow()
        {
            if (IsDisposed)
            {
                // This disposed page got cached by the base class and the reference..
                return;
            }
            // Both the edit flag and the tree start over on each show, so issues from an earlier
            // download do not linger.
            HasEdits = false;
            issueTreeView.Nodes.Clear();

            string description;
            FailureCases cases;
            // Keeps the first issue node created across all ports, in the order PortInfo
            // enumerates, so it can be selected at the end.
            TreeNode firstNode = null;
            foreach (KeyValuePair<int, AdcPortInfo> kp in m_form.AdcInfo.PortInfo)
            {
                int profile, product, revision;
                bool offline;
                string pcode, desc;
                DeviceAccessObj.GetPortDeviceInfo(kp.Key, out profile, out product, out revision, out offline, out pcode, out desc);
                if (product == HostProductCode && revision == HostProductRevision)
                {
                    // Don't list the host...
                    continue;
                }

                // Port header node; it is added to the tree only if it gets at least one issue
                // child.
                TreeNode treeNode = new TreeNode(String.Format(Properties.Resources.PortX, kp.Key) + " - " + pcode.Trim());

                foreach (TorvodexConfigInfo om in kp.Value.AdcConfigProblems)
                {
                    TreeNode oT = new TreeNode(om.Description);
                    oT.Tag = om;

                    if (om.IsError)
                    {
                        oT.ImageIndex = ErrorImage;
                        oT.SelectedImageIndex = ErrorImage;
                    }
                    else
                    {
                        oT.ImageIndex = WarnImage;
                        oT.SelectedImageIndex = WarnImage;
                    }
                    treeNode.Nodes.Add(oT);
                    if (firstNode == null)
                    {
                        firstNode = oT;
                    }
                }

                foreach (DpiMsg dpiMsg in kp.Value.FailedMessages)
                {
                    cases = m_form.Validator.GetFailureModes(dpiMsg);
                    description = ValidateDevice.GetWriteDescription(dpiMsg);

                    ParameterID parm = null;
                    if (dpiMsg.Class == ParameterObjectClass &&
                        dpiMsg.Instance != 0 &&
                        dpiMsg.Attribute == ParameterValueAttribute)
                    {
                        // The instance number of the message becomes the parameter number on this
                        // port; for other messages Parameter stays null.
                        parm = new ParameterID(kp.Key, (int)dpiMsg.Instance, false, dpiMsg.VirtualPort);
                    }

                    TreeNode tNode = new TreeNode(description);
                    tNode.ImageIndex = ErrorImage;
                    tNode.SelectedImageIndex = ErrorImage;

                    tNode.Tag = new WriteFailureItem()
                    {
                        Description = description,
                        Failures = cases,
                        Parameter = parm,
                        Port = kp.Value.PortNumber
                    };
                    treeNode.Nodes.Add(tNode);

                    if (firstNode == null)
                    {
                        firstNode = tNode;
                    }
                }

                if (treeNode.Nodes.Count > 0)
                {
                    issueTreeView.Nodes.Add(treeNode);
                }
            }

            issueTreeView.ExpandAll();

            if (firstNode != null)
            {
                // Selecting the node raises AfterSelect, which fills the solution panel for it;
                // EnsureVisible then scrolls to the first root node.
                issueTreeView.SelectedNode = firstNode;
                issueTreeView.Nodes[0].EnsureVisible();
            }

            // Runs after the tree is built, because it reads the nodes now in issueTreeView to set
            // their state icons.
            UpdateEdited();
        }

        /// <summary>
        /// Rebuilds the solution panel for the selected node. A port header node, whose Tag is
        /// null, leaves the panel empty.
        /// </summary>
        private void issueTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The controls are copied first because disposing a control takes it out of its
            // parent, which would change the collection while it is being looped over.
            List<Control> controlsToRemove = new List<Control>();
            foreach (Control c in solutionPanel.Controls)
            {
                controlsToRemove.Add(c);
            }

            solutionPanel.Controls.Clear();
            foreach (Control c in controlsToRemove)
            {
                c.Dispose();
            }

            TorvodexConfigInfo torvodexInfo = e.Node.Tag as TorvodexConfigInfo;

            if (torvodexInfo != null)
            {
                AdcPortCfgWarn warnControl = new AdcPortCfgWarn();
                warnControl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                solutionPanel.Controls.Add(warnControl);

                // Init comes after the control is added to the panel.
                warnControl.Init(torvodexInfo);

                return;
            }

            WriteFailureItem info = e.Node.Tag as WriteFailureItem;

            if (info == null)
            {
                return;
            }
            // Each flag set in Failures adds one control, in this fixed order. For example,
            // ChangeValue plus UpdateFirmware gives EditValue followed by UpdateFirmware.
            List<Control> controlsToAdd = new List<Control>();
            if (IsBitSet(info.Failures, FailureCases.ChangeValue))
            {
                controlsToAdd.Add(new EditValue());
            }
            if (IsBitSet(info.Failures, FailureCases.ChangeLimitParameter_Min))
            {
                controlsToAdd.Add(new AdjustLimitMin());
            }
            if (IsBitSet(info.Failures, FailureCases.ChangeLimitParameter_Max))
            {
                controlsToAdd.Add(new AdjustLimitMax());
            }
            if (IsBitSet(info.Failures, FailureCases.ChangeDriveRating))
            {
                controlsToAdd.Add(new RatingMismatch());
            }
            if (IsBitSet(info.Failures, FailureCases.UpdateDeviceDatabaseFiles))
            {
                controlsToAdd.Add(new UpdateDB());
            }
            if (IsBitSet(info.Failures, FailureCases.UpdateFirmware))
            {
                controlsToAdd.Add(new UpdateFirmware());
            }
            if (IsBitSet(info.Failures, FailureCases.UnlockSafetyCard))
            {
                controlsToAdd.Add(new Safety_Lock());
            }
            if (IsBitSet(info.Failures, FailureCases.SafetyCardToProgram))
            {
                controlsToAdd.Add(new Safety_Program());
            }

            // With no matching flag, a single DidYouRemember control is shown so the panel is
            // never empty for a failed write.
            if (controlsToAdd.Count == 0)
            {
                controlsToAdd.Add(new DidYouRemember());
            }
            bool isFirst = true;
            foreach (Control c in controlsToAdd)
            {
                if (!isFirst)
                {
                    // Every control after the first gets a top padding of 10, keeping its other
                    // padding, to space the stacked controls.
                    c.Padding = new Padding(c.Padding.Left, 10, c.Padding.Right, c.Padding.Bottom);
                }
                c.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                solutionPanel.Controls.Add(c);

                ((IAdcAuditorSolution)c).Init(info);
                isFirst = false;
            }
        }

        /// <summary>
        /// True when value and test share any bit, so a test made of several flags passes if any
        /// one of them is set.
        /// </summary>
        private bool IsBitSet(FailureCases value, FailureCases test)
        {
            return (value & test) != 0;
        }

        private void retryButton_Click(object sender, EventArgs e)
        {
            m_form.TryStartDownload();
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            m_form.ShowSummaryPage();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            m_form.RequestHelp(this);
        }

        /// <summary>
        /// components holds imageList1; the controls are disposed through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WriteErrSolPage));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.issueTreeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.solutionPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.retryButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.finishButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.issueTreeView, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // issueTreeView
            // 
            resources.ApplyResources(this.issueTreeView, "issueTreeView");
            this.issueTreeView.HideSelection = false;
            this.issueTreeView.Name = "issueTreeView";
            this.issueTreeView.StateImageList = this.imageList1;
            this.issueTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.issueTreeView_AfterSelect);
            // 
            // imageList1
            // 
            System.Windows.Forms.ImageListStreamer imageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            if (imageStream != null)
                this.imageList1.ImageStream = imageStream;
            else
                for (int i = 0; i < 4; i++)
                    this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the icons are missing: blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Error.png");
            this.imageList1.Images.SetKeyName(1, "Warning.png");
            this.imageList1.Images.SetKeyName(2, "ErrorWCheck.png");
            this.imageList1.Images.SetKeyName(3, "WarningWCheck.png");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.solutionPanel);
            this.panel1.Name = "panel1";
            // 
            // solutionPanel
            // 
            resources.ApplyResources(this.solutionPanel, "solutionPanel");
            this.solutionPanel.Name = "solutionPanel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.retryButton);
            this.panel2.Controls.Add(this.helpButton);
            this.panel2.Controls.Add(this.finishButton);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // retryButton
            // 
            resources.ApplyResources(this.retryButton, "retryButton");
            this.retryButton.Name = "retryButton";
            this.retryButton.UseVisualStyleBackColor = true;
            this.retryButton.Click += new System.EventHandler(this.retryButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // finishButton
            // 
            resources.ApplyResources(this.finishButton, "finishButton");
            this.finishButton.Name = "finishButton";
            this.finishButton.UseVisualStyleBackColor = true;
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // WriteErrSolPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel2);
            this.Name = "WriteErrSolPage";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds the solution controls built in issueTreeView_AfterSelect; its contents are
        /// replaced and disposed on each selection.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel solutionPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TreeView issueTreeView;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button retryButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Button finishButton;
        private System.Windows.Forms.Label label3;

    }

    /// <summary>
    /// Tag object for one failed write in the issue tree. Failures chooses the solution controls
    /// that are shown, and IsEdited chooses the checked icon in UpdateEdited.
    /// </summary>
    public class WriteFailureItem
    {
        public string Description
        {
            get;
            set;
        }

        public FailureCases Failures
        {
            get;
            set;
        }

        public ParameterID Parameter
        {
            get;
            set;
        }

        public int Port
        {
            get;
            set;
        }

        public bool IsEdited
        {
            get;
            set;
        }

        /// <summary>
        /// Returns Description, so the item shows as its description wherever it is turned into
        /// text.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }

    }

}
