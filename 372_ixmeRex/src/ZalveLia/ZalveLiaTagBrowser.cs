/*
 * Shows the tags of a ZalveLiaTagSet as an expandable tree list and lets the user pick one. On
 * Load, the expand and children getters are installed before the top-level tags reach the view, so
 * child rows come from each tag's Members. The filter shades non-matching cells gray and decides
 * whether a single click may record a selection and enable Ok. Ok and double-click read the view's
 * selected row, copy its tag, path and type text into the fields, and close the form.
 */
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace ixmeRex.ZalveLia
{
    /// <summary>
    /// Modal picker over an ZalveLiaTagSet. After it closes, SelectedTag, SelectedTagname and
    /// SelectedTagDataType hold the choice; Cancel sets the tag to null and the name to an empty
    /// string.
    /// </summary>
    public class ZalveLiaTagBrowser : Form
    {
        ZalveLiaTagSet tagSet;
        /// <summary>
        /// Never null after construction, so the click and format handlers call MatchesFilter on it
        /// without a check.
        /// </summary>
        ZalveLiaTagFilter tagFilter;
        string selectedTagname;
        public ZalveLiaTag selectedTag;
        string selectedTagDataType;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStripTag;
        private System.Windows.Forms.ToolStripButton toolRefresh;
        private System.Windows.Forms.ToolStripButton toolExpandAll;
        private System.Windows.Forms.ToolStripButton toolCollapseAll;
        private BrightIdeasSoftware.TreeListView treeListView;
        private BrightIdeasSoftware.OLVColumn olvTagname;
        private BrightIdeasSoftware.OLVColumn olvTypeString;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOk;
        private BrightIdeasSoftware.OLVColumn olvOffset;
        private BrightIdeasSoftware.OLVColumn olvSize;
        private BrightIdeasSoftware.OLVColumn olvDimension;

        public string SelectedTagname
        {
            get { return selectedTagname; }
        }

        public string SelectedTagDataType
        {
            get { return selectedTagDataType; }
        }

        public ZalveLiaTag SelectedTag
        {
            get { return selectedTag; }
        }

        /// <summary>
        /// A null filter is replaced by a new ZalveLiaTagFilter whose flags are all true, so every
        /// tag can be selected. A null tag set is accepted, and the tree then stays empty.
        /// </summary>
        public ZalveLiaTagBrowser(ZalveLiaTagSet mapTagSet, ZalveLiaTagFilter mapTagFilter)
        {
            this.tagSet = mapTagSet;
            if (mapTagFilter == null)
            {
                this.tagFilter = new ZalveLiaTagFilter();
            }
            else
            {
                this.tagFilter = mapTagFilter;
            }

            InitializeComponent();
        }

        private void treeListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OK();
        }

        /// <summary>
        /// Keeps the selection and the Ok button in step with the filter. A clicked tag that passes
        /// is recorded and Ok is enabled. A click with no model, or on a tag the filter rejects,
        /// clears the tag, empties the name and disables Ok. For example, with AllowSTRING set to
        /// false, clicking a STRING row leaves Ok disabled.
        /// </summary>
        private void treeListView_CellClick(object sender, CellClickEventArgs e)
        {

            if (e.Model != null)
            {
                ZalveLiaTag tag = (ZalveLiaTag)e.Model;
                if (tagFilter.MatchesFilter(tag))
                {
                    selectedTag = tag;
                    selectedTagname = tag.Path;
                    selectedTagDataType = tag.Type.ToString();
                    this.cmdOk.Enabled = true;
                    return;
                }
            }

            selectedTag = null;
            selectedTagname = "";
            this.cmdOk.Enabled = false;
        }

        /// <summary>
        /// Raised per cell because UseCellFormatEvents is set, so every visible cell in a rejected
        /// tag's row turns light gray, while matching rows keep their default colors.
        /// </summary>
        private void treeListView_FormatCell(object sender, FormatCellEventArgs e)
        {
            ZalveLiaTag tag = (ZalveLiaTag)e.Model;
            if (!tagFilter.MatchesFilter(tag))
            {
                e.SubItem.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// The getters must be in place before InitTreeView calls SetObjects, or the view has no
        /// way to find child rows.
        /// </summary>
        private void ZalveLiaTagBrowser_Load(object sender, EventArgs e)
        {
            SetupTreeListView();
            InitTreeView();
        }

        private void InitTreeView()
        {
            Console.WriteLine(" InitTreeView");
            // Drops any state the view kept from an earlier load. A null set or a null Tags list
            // returns right after this, which leaves the tree empty.
            this.treeListView.DiscardAllState();
            
            if (tagSet == null)
            {
                return;
            }

            if (tagSet.Tags == null)
            {
                return;
            }

            // Only the top-level Tags become roots, sorted ascending on the Path column. Nested
            // members appear through ChildrenGetter when a row is expanded.
            this.treeListView.SetObjects(tagSet.Tags);
            this.treeListView.Sort(olvTagname, SortOrder.Ascending);
        }

        private void SetupTreeListView()
        {
            this.treeListView.CanExpandGetter = new TreeListView.CanExpandGetterDelegate(x => CanExpandGetter(x));
            this.treeListView.ChildrenGetter = new TreeListView.ChildrenGetterDelegate(x => ChildrenGetter(x));
        }

        /// <summary>
        /// A row gets an expander only when its tag has a non-null Members list with at least one
        /// entry. A tag with three members can expand, and one with an empty list is a leaf.
        /// </summary>
        private bool CanExpandGetter(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            ZalveLiaTag tag = (ZalveLiaTag)obj;
            if (tag == null)
            {
                return false;
            }
            if (tag.Members == null)
            {
                return false;
            }
            return tag.Members.Count > 0;
        }

        /// <summary>
        /// Hands the Members list to the view as it is, or null when there is none. CanExpandGetter
        /// already keeps such rows from expanding.
        /// </summary>
        private IEnumerable ChildrenGetter(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            ZalveLiaTag tag = (ZalveLiaTag)obj;
            if (tag == null)
            {
                return null;
            }
            if (tag.Members == null)
            {
                return null;
            }
            return tag.Members;
        }

        /// <summary>
        /// With no selected row, or a row without a model, nothing is set and the form stays open.
        /// </summary>
        private void OK()
        {
            if (treeListView.SelectedItem != null)
            {
                if (treeListView.SelectedItem.RowObject != null)
                {
                    ZalveLiaTag tag = (ZalveLiaTag)this.treeListView.SelectedItem.RowObject;
                    selectedTag = tag;
                    selectedTagname = tag.Path;
                    selectedTagDataType = tag.Type.ToString();
                    this.Close();
                }
            }
        }

        private void toolExpandAll_Click(object sender, EventArgs e)
        {
            this.treeListView.ExpandAll();
        }

        private void toolCollapseAll_Click(object sender, EventArgs e)
        {
            this.treeListView.CollapseAll();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            OK();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            selectedTag = null;
            selectedTagname = "";
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers above. olvOffset is in AllColumns but not in
        /// Columns and has IsVisible false, so four columns show.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalveLiaTagBrowser));
            this.toolStripTag = new System.Windows.Forms.ToolStrip();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolExpandAll = new System.Windows.Forms.ToolStripButton();
            this.toolCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.treeListView = new BrightIdeasSoftware.TreeListView();
            this.olvTagname = new BrightIdeasSoftware.OLVColumn();
            this.olvTypeString = new BrightIdeasSoftware.OLVColumn();
            this.olvDimension = new BrightIdeasSoftware.OLVColumn();
            this.olvSize = new BrightIdeasSoftware.OLVColumn();
            this.olvOffset = new BrightIdeasSoftware.OLVColumn();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.toolStripTag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripTag
            // 
            this.toolStripTag.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripTag.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolRefresh,
            this.toolExpandAll,
            this.toolCollapseAll});
            this.toolStripTag.Location = new System.Drawing.Point(0, 0);
            this.toolStripTag.Name = "toolStripTag";
            this.toolStripTag.Size = new System.Drawing.Size(922, 27);
            this.toolStripTag.Stretch = true;
            this.toolStripTag.TabIndex = 15;
            this.toolStripTag.Text = "toolStripMain";
            // 
            // toolRefresh
            // 
            this.toolRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolRefresh.Image")));
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(24, 24);
            this.toolRefresh.Text = "Refresh Tags";
            this.toolRefresh.ToolTipText = "Refresh Tags";
            // 
            // toolExpandAll
            // 
            this.toolExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("toolExpandAll.Image")));
            this.toolExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExpandAll.Name = "toolExpandAll";
            this.toolExpandAll.Size = new System.Drawing.Size(24, 24);
            this.toolExpandAll.Text = "Expand All";
            this.toolExpandAll.Click += new System.EventHandler(this.toolExpandAll_Click);
            // 
            // toolCollapseAll
            // 
            this.toolCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolCollapseAll.Image = ((System.Drawing.Image)(resources.GetObject("toolCollapseAll.Image")));
            this.toolCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCollapseAll.Name = "toolCollapseAll";
            this.toolCollapseAll.Size = new System.Drawing.Size(24, 24);
            this.toolCollapseAll.Text = "Collapse All";
            this.toolCollapseAll.Click += new System.EventHandler(this.toolCollapseAll_Click);
            // 
            // treeListView
            // 
            this.treeListView.AllColumns.Add(this.olvTagname);
            this.treeListView.AllColumns.Add(this.olvTypeString);
            this.treeListView.AllColumns.Add(this.olvDimension);
            this.treeListView.AllColumns.Add(this.olvSize);
            this.treeListView.AllColumns.Add(this.olvOffset);
            this.treeListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvTagname,
            this.olvTypeString,
            this.olvDimension,
            this.olvSize});
            this.treeListView.FullRowSelect = true;
            this.treeListView.GridLines = true;
            this.treeListView.Location = new System.Drawing.Point(11, 29);
            this.treeListView.Margin = new System.Windows.Forms.Padding(2);
            this.treeListView.Name = "treeListView";
            this.treeListView.OwnerDraw = true;
            this.treeListView.ShowGroups = false;
            this.treeListView.Size = new System.Drawing.Size(877, 385);
            this.treeListView.TabIndex = 16;
            this.treeListView.UseCellFormatEvents = true;
            this.treeListView.UseCompatibleStateImageBehavior = false;
            this.treeListView.View = System.Windows.Forms.View.Details;
            this.treeListView.VirtualMode = true;
            this.treeListView.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.treeListView_CellClick);
            this.treeListView.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.treeListView_FormatCell);
            this.treeListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeListView_MouseDoubleClick);
            // 
            // olvTagname
            // 
            this.olvTagname.AspectName = "Path";
            this.olvTagname.CellVerticalAlignment = System.Drawing.StringAlignment.Center;
            this.olvTagname.FillsFreeSpace = true;
            this.olvTagname.Groupable = false;
            this.olvTagname.Text = "Tagname";
            this.olvTagname.Width = 500;
            // 
            // olvTypeString
            // 
            this.olvTypeString.AspectName = "Type";
            this.olvTypeString.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvTypeString.Text = "Data Type";
            this.olvTypeString.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvTypeString.Width = 135;
            // 
            // olvDimension
            // 
            this.olvDimension.AspectName = "DimensionString";
            this.olvDimension.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvDimension.Text = "Dimension";
            this.olvDimension.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvDimension.Width = 135;
            // 
            // olvSize
            // 
            this.olvSize.AspectName = "Size";
            this.olvSize.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvSize.Text = "Size";
            this.olvSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvSize.Width = 80;
            // 
            // olvOffset
            // 
            this.olvOffset.AspectName = "Offset";
            this.olvOffset.DisplayIndex = 4;
            this.olvOffset.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvOffset.IsVisible = false;
            this.olvOffset.Text = "Offset";
            this.olvOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvOffset.Width = 80;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdCancel.Location = new System.Drawing.Point(465, 436);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(86, 29);
            this.cmdCancel.TabIndex = 18;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdOk.Location = new System.Drawing.Point(339, 436);
            this.cmdOk.Margin = new System.Windows.Forms.Padding(2);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(86, 29);
            this.cmdOk.TabIndex = 17;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // ZalveLiaTagBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(922, 488);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.treeListView);
            this.Controls.Add(this.toolStripTag);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ZalveLiaTagBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ZalveLia Tag Browser";
            this.Load += new System.EventHandler(this.ZalveLiaTagBrowser_Load);
            this.toolStripTag.ResumeLayout(false);
            this.toolStripTag.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
