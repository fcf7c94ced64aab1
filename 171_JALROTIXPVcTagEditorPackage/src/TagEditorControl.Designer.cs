namespace JALROTIX.PVcTagEditorPackage
{
    partial class TagEditorControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagEditorControl));
            this._btnAddETag = new System.Windows.Forms.Button();
            this._btnDeleteETag = new System.Windows.Forms.Button();
            this._tagTab = new System.Windows.Forms.TabControl();
            this._tabPageExternal = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._dispModeLabel = new System.Windows.Forms.LinkLabel();
            this._btnRedoETag = new System.Windows.Forms.Button();
            this._btnUndoETag = new System.Windows.Forms.Button();
            this._btnImportTag = new System.Windows.Forms.Button();
            this._dispModeLabel = new System.Windows.Forms.LinkLabel();
            this._extTagsGridView = new JALROTIX.CommonLibrary.Designtime.PVcDataGridView();
            this._tabPageMemory = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._btnAddMTag = new System.Windows.Forms.Button();
            this._btnDeleteMTag = new System.Windows.Forms.Button();
            this._btnUndoMTag = new System.Windows.Forms.Button();
            this._btnRedoMTag = new System.Windows.Forms.Button();
            this._memTagsGridView = new JALROTIX.CommonLibrary.Designtime.PVcDataGridView();
            this._tabPageSystem = new System.Windows.Forms.TabPage();
            this._systemTagsGridView = new JALROTIX.CommonLibrary.Designtime.PVcDataGridView();
            this._tabPageGCon = new System.Windows.Forms.TabPage();
            this._globalConnsGridView = new JALROTIX.CommonLibrary.Designtime.PVcDataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._gcUpdateRateTBox = new System.Windows.Forms.TextBox();
            this._globalConnsGridView = new JALROTIX.CommonLibrary.Designtime.PVcDataGridView();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_LabelTagCount = new System.Windows.Forms.Label();
            this.ContextMenuOfImport = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.compactLogixToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.micro800ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._tagTab.SuspendLayout();
            this._tabPageExternal.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._extTagsGridView)).BeginInit();
            this._tabPageMemory.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._memTagsGridView)).BeginInit();
            this._tabPageSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._systemTagsGridView)).BeginInit();
            this._tabPageGCon.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._globalConnsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnAddETag
            // 
            resources.ApplyResources(this._btnAddETag, "_btnAddETag");
            this._btnAddETag.Name = "_btnAddETag";
            this._btnAddETag.UseVisualStyleBackColor = true;
            this._btnAddETag.Click += new System.EventHandler(this._btnAdd_Click);
            // 
            // _btnDeleteETag
            // 
            resources.ApplyResources(this._btnDeleteETag, "_btnDeleteETag");
            this._btnDeleteETag.Name = "_btnDeleteETag";
            this._btnDeleteETag.UseVisualStyleBackColor = true;
            this._btnDeleteETag.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // _tagTab
            // 
            resources.ApplyResources(this._tagTab, "_tagTab");
            this._tagTab.Controls.Add(this._tabPageExternal);
            this._tagTab.Controls.Add(this._tabPageMemory);
            this._tagTab.Controls.Add(this._tabPageSystem);
            this._tagTab.Controls.Add(this._tabPageGCon);
            this._tagTab.Name = "_tagTab";
            this._tagTab.SelectedIndex = 0;
            this._tagTab.SelectedIndexChanged += new System.EventHandler(this._tagTab_SelectedIndexChanged);
            // 
            // _tabPageExternal
            // 
            this._tabPageExternal.Controls.Add(this.tableLayoutPanel2);
            this._tabPageExternal.Controls.Add(this._extTagsGridView);
            resources.ApplyResources(this._tabPageExternal, "_tabPageExternal");
            this._tabPageExternal.Name = "_tabPageExternal";
            this._tabPageExternal.UseVisualStyleBackColor = true;
            this._tabPageExternal.Resize += new System.EventHandler(this._tabPageExternal_Resize);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this._btnAddETag, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._dispModeLabel, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnDeleteETag, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnRedoETag, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnUndoETag, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnImportTag, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this._dispModeLabel, 7, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _dispModeLabel
            // 
            resources.ApplyResources(this._dispModeLabel, "_dispModeLabel");
            this._dispModeLabel.Name = "_dispModeLabel";
            this._dispModeLabel.TabStop = true;
            this._dispModeLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._dispModeLabel_LinkClicked);
            // 
            // _btnRedoETag
            // 
            resources.ApplyResources(this._btnRedoETag, "_btnRedoETag");
            this._btnRedoETag.Name = "_btnRedoETag";
            this._btnRedoETag.UseVisualStyleBackColor = true;
            this._btnRedoETag.Click += new System.EventHandler(this._btnRedoETag_Click);
            // 
            // _btnUndoETag
            // 
            resources.ApplyResources(this._btnUndoETag, "_btnUndoETag");
            this._btnUndoETag.Name = "_btnUndoETag";
            this._btnUndoETag.UseVisualStyleBackColor = true;
            this._btnUndoETag.Click += new System.EventHandler(this._btnUndoETag_Click);
            // 
            // _btnImportTag
            // 
            resources.ApplyResources(this._btnImportTag, "_btnImportTag");
            this._btnImportTag.Name = "_btnImportTag";
            this._btnImportTag.UseVisualStyleBackColor = true;
            this._btnImportTag.Click += new System.EventHandler(this._btnImportTag_Click);
            // 
            // _extTagsGridView
            // 
            resources.ApplyResources(this._extTagsGridView, "_extTagsGridView");
            this._extTagsGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._extTagsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._extTagsGridView.Name = "_extTagsGridView";
            this._extTagsGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._extTagsGridView.RowTemplate.Height = 24;
            this._extTagsGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._extTagsGridView_CellFormatting);
            this._extTagsGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this._extTagsGridView_CurrentCellDirtyStateChanged);
            this._extTagsGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._extTagsGridView_DataError);
            // 
            // _tabPageMemory
            // 
            this._tabPageMemory.Controls.Add(this.tableLayoutPanel3);
            this._tabPageMemory.Controls.Add(this._memTagsGridView);
            resources.ApplyResources(this._tabPageMemory, "_tabPageMemory");
            this._tabPageMemory.Name = "_tabPageMemory";
            this._tabPageMemory.UseVisualStyleBackColor = true;
            this._tabPageMemory.Resize += new System.EventHandler(this._tabPageMemory_Resize);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this._btnAddMTag, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._btnDeleteMTag, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this._btnUndoMTag, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this._btnRedoMTag, 4, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // _btnAddMTag
            // 
            resources.ApplyResources(this._btnAddMTag, "_btnAddMTag");
            this._btnAddMTag.Name = "_btnAddMTag";
            this._btnAddMTag.UseVisualStyleBackColor = true;
            this._btnAddMTag.Click += new System.EventHandler(this._btnAddMTag_Click);
            // 
            // _btnDeleteMTag
            // 
            resources.ApplyResources(this._btnDeleteMTag, "_btnDeleteMTag");
            this._btnDeleteMTag.Name = "_btnDeleteMTag";
            this._btnDeleteMTag.UseVisualStyleBackColor = true;
            this._btnDeleteMTag.Click += new System.EventHandler(this._btnDeleteMTag_Click);
            // 
            // _btnUndoMTag
            // 
            resources.ApplyResources(this._btnUndoMTag, "_btnUndoMTag");
            this._btnUndoMTag.Name = "_btnUndoMTag";
            this._btnUndoMTag.UseVisualStyleBackColor = true;
            this._btnUndoMTag.Click += new System.EventHandler(this._btnUndoMTag_Click);
            // 
            // _btnRedoMTag
            // 
            resources.ApplyResources(this._btnRedoMTag, "_btnRedoMTag");
            this._btnRedoMTag.Name = "_btnRedoMTag";
            this._btnRedoMTag.UseVisualStyleBackColor = true;
            this._btnRedoMTag.Click += new System.EventHandler(this._btnRedoMTag_Click);
            // 
            // _memTagsGridView
            // 
            resources.ApplyResources(this._memTagsGridView, "_memTagsGridView");
            this._memTagsGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._memTagsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._memTagsGridView.Name = "_memTagsGridView";
            this._memTagsGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._memTagsGridView.RowTemplate.Height = 24;
            this._memTagsGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this._memTagsGridView_CurrentCellDirtyStateChanged);
            this._memTagsGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._memTagsGridView_DataError);
            // 
            // _tabPageSystem
            // 
            this._tabPageSystem.Controls.Add(this._systemTagsGridView);
            resources.ApplyResources(this._tabPageSystem, "_tabPageSystem");
            this._tabPageSystem.Name = "_tabPageSystem";
            this._tabPageSystem.UseVisualStyleBackColor = true;
            this._tabPageSystem.Resize += new System.EventHandler(this._tabPageSystem_Resize);
            // 
            // _systemTagsGridView
            // 
            resources.ApplyResources(this._systemTagsGridView, "_systemTagsGridView");
            this._systemTagsGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._systemTagsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._systemTagsGridView.Name = "_systemTagsGridView";
            this._systemTagsGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._systemTagsGridView.RowTemplate.Height = 24;
            this._systemTagsGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._systemTagsGridView_CellFormatting);
            // 
            // _tabPageGCon
            // 
            this._tabPageGCon.Controls.Add(this._globalConnsGridView);
            this._tabPageGCon.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this._tabPageGCon, "_tabPageGCon");
            this._tabPageGCon.Name = "_tabPageGCon";
            this._tabPageGCon.UseVisualStyleBackColor = true;
            this._tabPageGCon.Resize += new System.EventHandler(this._tabPageGCon_Resize);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._gcUpdateRateTBox, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _gcUpdateRateTBox
            // 
            resources.ApplyResources(this._gcUpdateRateTBox, "_gcUpdateRateTBox");
            this._gcUpdateRateTBox.Name = "_gcUpdateRateTBox";
            // 
            // _globalConnsGridView
            // 
            resources.ApplyResources(this._globalConnsGridView, "_globalConnsGridView");
            this._globalConnsGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._globalConnsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._globalConnsGridView.Name = "_globalConnsGridView";
            this._globalConnsGridView.RowTemplate.Height = 24;
            this._globalConnsGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._globalConnsGridView_RowsAdded);
            // 
            // _errorProvider
            // 
            this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._errorProvider.ContainerControl = this;
            // 
            // m_LabelTagCount
            // 
            resources.ApplyResources(this.m_LabelTagCount, "m_LabelTagCount");
            this.m_LabelTagCount.Name = "m_LabelTagCount";
            // 
            // ContextMenuOfImport
            // 
            this.ContextMenuOfImport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.compactLogixToolStripMenuItem,
            this.micro800ToolStripMenuItem});
            this.ContextMenuOfImport.Name = "ContextMenuOfImport";
            this.ContextMenuOfImport.ShowImageMargin = false;
            resources.ApplyResources(this.ContextMenuOfImport, "ContextMenuOfImport");
            // 
            // compactLogixToolStripMenuItem
            // 
            this.compactLogixToolStripMenuItem.Name = "compactLogixToolStripMenuItem";
            resources.ApplyResources(this.compactLogixToolStripMenuItem, "compactLogixToolStripMenuItem");
            this.compactLogixToolStripMenuItem.Click += new System.EventHandler(this.compactLogixToolStripMenuItem_Click);
            // 
            // micro800ToolStripMenuItem
            // 
            this.micro800ToolStripMenuItem.Name = "micro800ToolStripMenuItem";
            resources.ApplyResources(this.micro800ToolStripMenuItem, "micro800ToolStripMenuItem");
            this.micro800ToolStripMenuItem.Click += new System.EventHandler(this.micro800ToolStripMenuItem_Click);
            // 
            // TagEditorControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_LabelTagCount);
            this.Controls.Add(this._tagTab);
            this.Name = "TagEditorControl";
            resources.ApplyResources(this, "$this");
            this._tagTab.ResumeLayout(false);
            this._tabPageExternal.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._extTagsGridView)).EndInit();
            this._tabPageMemory.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._memTagsGridView)).EndInit();
            this._tabPageSystem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._systemTagsGridView)).EndInit();
            this._tabPageGCon.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._globalConnsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _btnAddETag;
        private System.Windows.Forms.Button _btnDeleteETag;
        private System.Windows.Forms.TabControl _tagTab;
        private System.Windows.Forms.TabPage _tabPageExternal;
        private System.Windows.Forms.TabPage _tabPageMemory;
        private System.Windows.Forms.TabPage _tabPageSystem;
        private System.Windows.Forms.TabPage _tabPageGCon;
        private JALROTIX.CommonLibrary.Designtime.PVcDataGridView _systemTagsGridView;
        private JALROTIX.CommonLibrary.Designtime.PVcDataGridView _extTagsGridView;
        private System.Windows.Forms.Button _btnRedoETag;
        private System.Windows.Forms.Button _btnUndoETag;
        private System.Windows.Forms.Button _btnRedoMTag;
        private System.Windows.Forms.Button _btnUndoMTag;
        private JALROTIX.CommonLibrary.Designtime.PVcDataGridView _memTagsGridView;
        private System.Windows.Forms.Button _btnAddMTag;
        private System.Windows.Forms.Button _btnDeleteMTag;
        private System.Windows.Forms.Label label1;
        private JALROTIX.CommonLibrary.Designtime.PVcDataGridView _globalConnsGridView;
        private System.Windows.Forms.TextBox _gcUpdateRateTBox;
        private System.Windows.Forms.LinkLabel _dispModeLabel;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label m_LabelTagCount;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button _btnImportTag;
        private System.Windows.Forms.ContextMenuStrip ContextMenuOfImport;
        private System.Windows.Forms.ToolStripMenuItem compactLogixToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem micro800ToolStripMenuItem;
    }
}
