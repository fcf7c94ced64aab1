using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Workbench.SyncfusionGridCore;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.UI
{
  partial class LCDDisplayGridControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._gridGroupingControl = new GridCore();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonFilter = new System.Windows.Forms.ToolStripButton();
      this.toolStripNbLCDDisplay = new System.Windows.Forms.ToolStripLabel();
      this._VisibilityTimer = new System.Windows.Forms.Timer(this.components);
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      ((System.ComponentModel.ISupportInitialize)(this._gridGroupingControl)).BeginInit();
      this.toolStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _gridGroupingControl
      // 
      this._gridGroupingControl.AllowDrop = true;
      this._gridGroupingControl.Appearance.AnyCell.Themed = true;
      this._gridGroupingControl.Appearance.AnyCell.WrapText = false;
      this._gridGroupingControl.Appearance.ColumnHeaderCell.AutoSize = false;
      this._gridGroupingControl.Appearance.ColumnHeaderCell.Font.Bold = true;
      this._gridGroupingControl.Appearance.ColumnHeaderCell.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._gridGroupingControl.Appearance.ColumnHeaderCell.TextColor = System.Drawing.SystemColors.ControlText;
      this._gridGroupingControl.Appearance.ColumnHeaderCell.Themed = false;
      this._gridGroupingControl.Appearance.RowHeaderCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.ShowCurrentRow;
      this._gridGroupingControl.Appearance.RowHeaderCell.StrictValueType = true;
      this._gridGroupingControl.Appearance.RowHeaderCell.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
      this._gridGroupingControl.Appearance.RowHeaderCell.Themed = false;
      this._gridGroupingControl.Appearance.TopLeftHeaderCell.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
      this._gridGroupingControl.Appearance.TopLeftHeaderCell.Themed = false;
      this._gridGroupingControl.BackColor = System.Drawing.SystemColors.Window;
      this._gridGroupingControl.ChildGroupOptions.ShowAddNewRecordBeforeDetails = false;
      this._gridGroupingControl.CounterLogic = Syncfusion.Grouping.EngineCounters.All;
      this._gridGroupingControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._gridGroupingControl.GridVisualStyles = Syncfusion.Windows.Forms.GridVisualStyles.Office2007Silver;
      this._gridGroupingControl.InsertRemoveBehavior = Syncfusion.Windows.Forms.Grid.Grouping.GridListChangedInsertRemoveBehavior.ScrollWithImmediateUpdate;
      this._gridGroupingControl.InsertRemoveBehaviorWithEndEdit = Syncfusion.Windows.Forms.Grid.Grouping.GridListChangedInsertRemoveBehavior.ScrollWithImmediateUpdate;
      this._gridGroupingControl.Location = new System.Drawing.Point(0, 0);
      this._gridGroupingControl.Name = "_gridGroupingControl";
      this._gridGroupingControl.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
      this._gridGroupingControl.NestedTableGroupOptions.ShowCaption = false;
      this._gridGroupingControl.NestedTableGroupOptions.ShowColumnHeaders = false;
      this._gridGroupingControl.Office2007ScrollBars = true;
      this._gridGroupingControl.Size = new System.Drawing.Size(692, 483);
      this._gridGroupingControl.TabIndex = 0;
      this._gridGroupingControl.TableOptions.ColumnsMaxLengthStrategy = Syncfusion.Windows.Forms.Grid.Grouping.GridColumnsMaxLengthStrategy.FirstNRecords;
      this._gridGroupingControl.Text = "_gridGroupingControl";
      this._gridGroupingControl.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = false;
      this._gridGroupingControl.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
      this._gridGroupingControl.TopLevelGroupOptions.ShowCaption = false;
      this._gridGroupingControl.TopLevelGroupOptions.ShowFilterBar = true;
      this._gridGroupingControl.VersionInfo = "5.102.0.51";
      // 
      // toolStrip1
      // 
      this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFilter,
            this.toolStripNbLCDDisplay});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(692, 20);
      this.toolStrip1.TabIndex = 2;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // toolStripButtonFilter
      // 
      this.toolStripButtonFilter.Checked = true;
      this.toolStripButtonFilter.CheckOnClick = true;
      this.toolStripButtonFilter.CheckState = System.Windows.Forms.CheckState.Checked;
      this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonFilter.Image = ((System.Drawing.Image)(Resource.Filter));
      this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonFilter.Name = "toolStripButtonFilter";
      this.toolStripButtonFilter.Size = new System.Drawing.Size(23, 22);
      this.toolStripButtonFilter.Text = "toolStripButton1";
      this.toolStripButtonFilter.CheckedChanged += new System.EventHandler(this.toolStripButtonFilter_CheckedChanged);
      // 
      // toolStripNbLCDDisplay
      // 
      this.toolStripNbLCDDisplay.Name = "toolStripNbLCDDisplay";
      this.toolStripNbLCDDisplay.Size = new System.Drawing.Size(69, 22);
      this.toolStripNbLCDDisplay.Text = "0 out of 400";
      // 
      // _VisibilityTimer
      // 
      this._VisibilityTimer.Tick += new System.EventHandler(this.VisibilityTimer_Tick);
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer1.IsSplitterFixed = true;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
      this.splitContainer1.Panel1MinSize = 20;
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this._gridGroupingControl);
      this.splitContainer1.Panel2MinSize = 20;
      this.splitContainer1.Size = new System.Drawing.Size(692, 507);
      this.splitContainer1.SplitterDistance = 20;
      this.splitContainer1.TabIndex = 3;

      // 
      // LCDDisplayGridControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.splitContainer1);
      this.Margin = new System.Windows.Forms.Padding(2);
      this.Name = "LCDDisplayGridControl";
      this.Size = new System.Drawing.Size(692, 507);
      ((System.ComponentModel.ISupportInitialize)(this._gridGroupingControl)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

	#endregion

		private ToolStripButton toolStripButtonFilter;
		private Timer _VisibilityTimer;
		private ToolStripLabel toolStripNbLCDDisplay;
		private SplitContainer splitContainer1;
		private GridCore _gridGroupingControl;
		private ToolStrip toolStrip1;
	}

}
