namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsWinFormGUI
{
    partial class Micro800ConfigToolbar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Micro800ConfigToolbar));
            this.actionsTs = new System.Windows.Forms.ToolStrip();
            this.downloadTsBtn = new SELDALOR.UI.Framework.BindableToolStripButton();
            this.uploadTsBtn = new SELDALOR.UI.Framework.BindableToolStripButton();
            this.diagnosticsTsBtn = new SELDALOR.UI.Framework.BindableToolStripDropDownButton();
            this.diagnosticsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.controllerDiagnosticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faultDiagnosticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.networkDiagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secureTsBtn = new SELDALOR.UI.Framework.BindableToolStripDropDownButton();
            this.secureContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setPwdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePwdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearPwdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.communicationAccessMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorTsBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripLayout = new System.Windows.Forms.TableLayoutPanel();
            this.helpTs = new System.Windows.Forms.ToolStrip();
            this.manualsTsBtn = new SELDALOR.UI.Framework.BindableToolStripButton();
            this.helpTsBtn = new SELDALOR.UI.Framework.BindableToolStripButton();
            this.windowsTs = new System.Windows.Forms.ToolStrip();
            this.variablesTsBtn = new SELDALOR.UI.Framework.BindableToolStripButton();
            this.programTsBtn = new SELDALOR.UI.Framework.BindableToolStripButton();
            this.controllerLbl = new System.Windows.Forms.Label();
            this.titleLbl = new System.Windows.Forms.Label();
            this.connectDisconnectBtn = new System.Windows.Forms.Button();
            this.controllerModeLbl = new System.Windows.Forms.Label();
            this.majorFaultLbl = new System.Windows.Forms.Label();
            this.titleLayout = new System.Windows.Forms.TableLayoutPanel();
            this.remoteModeLayout = new System.Windows.Forms.TableLayoutPanel();
            this.remoteModeLbl = new System.Windows.Forms.Label();
            this.remoteModeBtn0 = new System.Windows.Forms.RadioButton();
            this.remoteModeBtn1 = new System.Windows.Forms.RadioButton();
            this.majorFaultValueLbl = new System.Windows.Forms.Label();
            this.controllerModeValueLbl = new System.Windows.Forms.Label();
            this.connectDisconnectLayout = new System.Windows.Forms.TableLayoutPanel();
            this.onlineStateLbl = new System.Windows.Forms.Label();
            this.currLinkTypeLbl = new System.Windows.Forms.Label();
            this.majorFaultMgr = new SELDALOR.UI.Framework.LabeledLabelMgr(this.components);
            this.controllerModeMgr = new SELDALOR.UI.Framework.LabeledLabelMgr(this.components);
            this.statusPnl = new System.Windows.Forms.Panel();
            this.modeFaultLayout = new System.Windows.Forms.TableLayoutPanel();
            this.commsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.onlineStateMgr = new SELDALOR.UI.Framework.LabeledLabelMgr(this.components);
            this.targetMgr = new SELDALOR.UI.Framework.LabeledLabelMgr(this.components);
            this.actionsTs.SuspendLayout();
            this.diagnosticsContextMenuStrip.SuspendLayout();
            this.secureContextMenuStrip.SuspendLayout();
            this.toolStripLayout.SuspendLayout();
            this.helpTs.SuspendLayout();
            this.windowsTs.SuspendLayout();
            this.titleLayout.SuspendLayout();
            this.remoteModeLayout.SuspendLayout();
            this.connectDisconnectLayout.SuspendLayout();
            this.statusPnl.SuspendLayout();
            this.modeFaultLayout.SuspendLayout();
            this.commsLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // actionsTs
            // 
            this.actionsTs.Dock = System.Windows.Forms.DockStyle.None;
            this.actionsTs.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.actionsTs.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.actionsTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadTsBtn,
            this.uploadTsBtn,
            this.diagnosticsTsBtn,
            this.secureTsBtn,
            this.monitorTsBtn});
            this.actionsTs.Location = new System.Drawing.Point(3, 3);
            this.actionsTs.Margin = new System.Windows.Forms.Padding(3);
            this.actionsTs.Name = "actionsTs";
            this.actionsTs.Padding = new System.Windows.Forms.Padding(0);
            this.actionsTs.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.actionsTs.Size = new System.Drawing.Size(349, 38);
            this.actionsTs.TabIndex = 1;
            // 
            // downloadTsBtn
            // 
            this.downloadTsBtn.BindingSpec = null;
            this.downloadTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("downloadTsBtn.Image")));
            this.downloadTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.downloadTsBtn.Name = "downloadTsBtn";
            this.downloadTsBtn.Size = new System.Drawing.Size(65, 35);
            this.downloadTsBtn.Text = "Download";
            this.downloadTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // uploadTsBtn
            // 
            this.uploadTsBtn.BindingSpec = null;
            this.uploadTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("uploadTsBtn.Image")));
            this.uploadTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.uploadTsBtn.Name = "uploadTsBtn";
            this.uploadTsBtn.Size = new System.Drawing.Size(49, 35);
            this.uploadTsBtn.Text = "Upload";
            this.uploadTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // diagnosticsTsBtn
            // 
            this.diagnosticsTsBtn.BindingSpec = null;
            this.diagnosticsTsBtn.DropDown = this.diagnosticsContextMenuStrip;
            this.diagnosticsTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("diagnosticsTsBtn.Image")));
            this.diagnosticsTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.diagnosticsTsBtn.Name = "diagnosticsTsBtn";
            this.diagnosticsTsBtn.Size = new System.Drawing.Size(69, 35);
            this.diagnosticsTsBtn.Text = "Diagnose";
            this.diagnosticsTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // diagnosticsContextMenuStrip
            // 
            this.diagnosticsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.controllerDiagnosticToolStripMenuItem,
            this.faultDiagnosticToolStripMenuItem,
            this.toolStripSeparator1,
            this.networkDiagnosticsToolStripMenuItem});
            this.diagnosticsContextMenuStrip.Name = "diagnosticsContextMenuStrip";
            this.diagnosticsContextMenuStrip.Size = new System.Drawing.Size(184, 76);
            // 
            // controllerDiagnosticToolStripMenuItem
            // 
            this.controllerDiagnosticToolStripMenuItem.Name = "controllerDiagnosticToolStripMenuItem";
            this.controllerDiagnosticToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.controllerDiagnosticToolStripMenuItem.Text = "Controller";
            // 
            // faultDiagnosticToolStripMenuItem
            // 
            this.faultDiagnosticToolStripMenuItem.Name = "faultDiagnosticToolStripMenuItem";
            this.faultDiagnosticToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.faultDiagnosticToolStripMenuItem.Text = "Fault";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // networkDiagnosticsToolStripMenuItem
            // 
            this.networkDiagnosticsToolStripMenuItem.Name = "networkDiagnosticsToolStripMenuItem";
            this.networkDiagnosticsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.networkDiagnosticsToolStripMenuItem.Text = "Network Diagnostics";
            // 
            // secureTsBtn
            // 
            this.secureTsBtn.BindingSpec = null;
            this.secureTsBtn.DropDown = this.secureContextMenuStrip;
            this.secureTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("secureTsBtn.Image")));
            this.secureTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.secureTsBtn.Name = "secureTsBtn";
            this.secureTsBtn.Size = new System.Drawing.Size(55, 35);
            this.secureTsBtn.Text = "Secure";
            this.secureTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.secureTsBtn.DropDownClosed += new System.EventHandler(this.secureContextMenuStrip_Closed);
            // 
            // secureContextMenuStrip
            // 
            this.secureContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setPwdMenuItem,
            this.changePwdMenuItem,
            this.clearPwdMenuItem,
            this.communicationAccessMenuItem});
            this.secureContextMenuStrip.Name = "secureContextMenuStrip";
            this.secureContextMenuStrip.Size = new System.Drawing.Size(169, 70);
            // 
            // setPwdMenuItem
            // 
            this.setPwdMenuItem.Name = "setPwdMenuItem";
            this.setPwdMenuItem.Size = new System.Drawing.Size(168, 22);
            this.setPwdMenuItem.Text = "Set Password";
            // 
            // changePwdMenuItem
            // 
            this.changePwdMenuItem.Name = "changePwdMenuItem";
            this.changePwdMenuItem.Size = new System.Drawing.Size(168, 22);
            this.changePwdMenuItem.Text = "Change Password";
            // 
            // clearPwdMenuItem
            // 
            this.clearPwdMenuItem.Name = "clearPwdMenuItem";
            this.clearPwdMenuItem.Size = new System.Drawing.Size(168, 22);
            this.clearPwdMenuItem.Text = "Clear Password";
            // 
            // communicationAccessMenuItem
            // 
            this.communicationAccessMenuItem.Name = "communicationAccessMenuItem";
            this.communicationAccessMenuItem.Size = new System.Drawing.Size(168, 22);
            this.communicationAccessMenuItem.Text = "Communication Access";
            // 
            // monitorTsBtn
            // 
            this.monitorTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("monitorTsBtn.Image")));
            this.monitorTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.monitorTsBtn.Name = "monitorTsBtn";
            this.monitorTsBtn.Size = new System.Drawing.Size(78, 35);
            this.monitorTsBtn.Text = "Monitor Axis";
            this.monitorTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.monitorTsBtn.ToolTipText = "Monitor Axis";
            // 
            // toolStripLayout
            // 
            this.toolStripLayout.AutoSize = true;
            this.toolStripLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.toolStripLayout.ColumnCount = 9;
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.toolStripLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.toolStripLayout.Controls.Add(this.actionsTs, 0, 0);
            this.toolStripLayout.Controls.Add(this.helpTs, 8, 0);
            this.toolStripLayout.Controls.Add(this.windowsTs, 1, 0);
            this.toolStripLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripLayout.Location = new System.Drawing.Point(0, 52);
            this.toolStripLayout.Name = "toolStripLayout";
            this.toolStripLayout.RowCount = 1;
            this.toolStripLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.toolStripLayout.Size = new System.Drawing.Size(497, 44);
            this.toolStripLayout.TabIndex = 5;
            this.toolStripLayout.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // helpTs
            // 
            this.helpTs.Dock = System.Windows.Forms.DockStyle.None;
            this.helpTs.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.helpTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualsTsBtn,
            this.helpTsBtn});
            this.helpTs.Location = new System.Drawing.Point(399, 3);
            this.helpTs.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.helpTs.Name = "helpTs";
            this.helpTs.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.helpTs.Size = new System.Drawing.Size(95, 38);
            this.helpTs.TabIndex = 3;
            this.helpTs.Text = "toolStrip1";
            // 
            // manualsTsBtn
            // 
            this.manualsTsBtn.BindingSpec = null;
            this.manualsTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("manualsTsBtn.Image")));
            this.manualsTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.manualsTsBtn.Name = "manualsTsBtn";
            this.manualsTsBtn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.manualsTsBtn.Size = new System.Drawing.Size(56, 35);
            this.manualsTsBtn.Text = "Manuals";
            this.manualsTsBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.manualsTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.manualsTsBtn.ToolTipText = "User Manuals";
            // 
            // helpTsBtn
            // 
            this.helpTsBtn.BindingSpec = null;
            this.helpTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("helpTsBtn.Image")));
            this.helpTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.helpTsBtn.Name = "helpTsBtn";
            this.helpTsBtn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.helpTsBtn.Size = new System.Drawing.Size(36, 35);
            this.helpTsBtn.Text = "Help";
            this.helpTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.helpTsBtn.ToolTipText = "Help";
            // 
            // windowsTs
            // 
            this.windowsTs.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.windowsTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.variablesTsBtn,
            this.programTsBtn});
            this.windowsTs.Location = new System.Drawing.Point(128, 3);
            this.windowsTs.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.windowsTs.Name = "windowsTs";
            this.windowsTs.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.windowsTs.Size = new System.Drawing.Size(154, 38);
            this.windowsTs.TabIndex = 4;
            this.windowsTs.Text = "toolStrip1";
            this.windowsTs.Visible = false;
            // 
            // variablesTsBtn
            // 
            this.variablesTsBtn.BindingSpec = null;
            this.variablesTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("variablesTsBtn.Image")));
            this.variablesTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.variablesTsBtn.Name = "variablesTsBtn";
            this.variablesTsBtn.Size = new System.Drawing.Size(58, 35);
            this.variablesTsBtn.Text = "Variables";
            this.variablesTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.variablesTsBtn.Visible = false;
            // 
            // programTsBtn
            // 
            this.programTsBtn.BindingSpec = null;
            this.programTsBtn.Image = ((System.Drawing.Image)(resources.GetObject("programTsBtn.Image")));
            this.programTsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.programTsBtn.Name = "programTsBtn";
            this.programTsBtn.Size = new System.Drawing.Size(57, 35);
            this.programTsBtn.Text = "Program";
            this.programTsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.programTsBtn.ToolTipText = "Program";
            this.programTsBtn.Visible = false;
            // 
            // controllerLbl
            // 
            this.controllerLbl.AutoEllipsis = true;
            this.controllerLbl.BackColor = System.Drawing.Color.White;
            this.controllerLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controllerLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controllerLbl.Location = new System.Drawing.Point(3, 0);
            this.controllerLbl.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.controllerLbl.Name = "controllerLbl";
            this.controllerLbl.Padding = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.controllerLbl.Size = new System.Drawing.Size(210, 26);
            this.controllerLbl.TabIndex = 6;
            this.controllerLbl.Text = "Micro8x0";
            // 
            // titleLbl
            // 
            this.titleLbl.AutoEllipsis = true;
            this.titleLbl.BackColor = System.Drawing.Color.White;
            this.titleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLbl.Location = new System.Drawing.Point(3, 26);
            this.titleLbl.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.titleLbl.Name = "titleLbl";
            this.titleLbl.Padding = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.titleLbl.Size = new System.Drawing.Size(210, 26);
            this.titleLbl.TabIndex = 6;
            this.titleLbl.Text = "MyController";
            // 
            // connectDisconnectBtn
            // 
            this.connectDisconnectBtn.AutoSize = true;
            this.connectDisconnectBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.connectDisconnectBtn.Image = ((System.Drawing.Image)(resources.GetObject("connectDisconnectBtn.Image")));
            this.connectDisconnectBtn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.connectDisconnectBtn.Location = new System.Drawing.Point(3, 3);
            this.connectDisconnectBtn.MinimumSize = new System.Drawing.Size(0, 30);
            this.connectDisconnectBtn.Name = "connectDisconnectBtn";
            this.connectDisconnectBtn.Size = new System.Drawing.Size(71, 39);
            this.connectDisconnectBtn.TabIndex = 27;
            this.connectDisconnectBtn.Text = "Disconnect";
            this.connectDisconnectBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.connectDisconnectBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.connectDisconnectBtn.UseVisualStyleBackColor = true;
            // 
            // controllerModeLbl
            // 
            this.controllerModeLbl.AutoSize = true;
            this.controllerModeLbl.Dock = System.Windows.Forms.DockStyle.Right;
            this.controllerModeLbl.Location = new System.Drawing.Point(6, 26);
            this.controllerModeLbl.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.controllerModeLbl.MinimumSize = new System.Drawing.Size(0, 20);
            this.controllerModeLbl.Name = "controllerModeLbl";
            this.controllerModeLbl.Size = new System.Drawing.Size(84, 26);
            this.controllerModeLbl.TabIndex = 28;
            this.controllerModeLbl.Text = "Controller Mode:";
            this.controllerModeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // majorFaultLbl
            // 
            this.majorFaultLbl.AutoSize = true;
            this.majorFaultLbl.Dock = System.Windows.Forms.DockStyle.Right;
            this.majorFaultLbl.Location = new System.Drawing.Point(28, 0);
            this.majorFaultLbl.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.majorFaultLbl.MinimumSize = new System.Drawing.Size(0, 20);
            this.majorFaultLbl.Name = "majorFaultLbl";
            this.majorFaultLbl.Size = new System.Drawing.Size(62, 26);
            this.majorFaultLbl.TabIndex = 29;
            this.majorFaultLbl.Text = "Major Fault:";
            this.majorFaultLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // titleLayout
            // 
            this.titleLayout.AutoSize = true;
            this.titleLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.titleLayout.BackColor = System.Drawing.Color.White;
            this.titleLayout.ColumnCount = 1;
            this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.titleLayout.Controls.Add(this.controllerLbl, 0, 0);
            this.titleLayout.Controls.Add(this.titleLbl, 0, 1);
            this.titleLayout.Dock = System.Windows.Forms.DockStyle.Left;
            this.titleLayout.Location = new System.Drawing.Point(3, 0);
            this.titleLayout.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.titleLayout.Name = "titleLayout";
            this.titleLayout.RowCount = 2;
            this.titleLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.titleLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.titleLayout.Size = new System.Drawing.Size(223, 52);
            this.titleLayout.TabIndex = 2;
            // 
            // remoteModeLayout
            // 
            this.remoteModeLayout.AutoSize = true;
            this.remoteModeLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.remoteModeLayout.ColumnCount = 2;
            this.remoteModeLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.remoteModeLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.remoteModeLayout.Controls.Add(this.remoteModeLbl, 0, 0);
            this.remoteModeLayout.Controls.Add(this.remoteModeBtn0, 1, 0);
            this.remoteModeLayout.Controls.Add(this.remoteModeBtn1, 1, 1);
            this.remoteModeLayout.Dock = System.Windows.Forms.DockStyle.Left;
            this.remoteModeLayout.Location = new System.Drawing.Point(45, 0);
            this.remoteModeLayout.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.remoteModeLayout.Name = "remoteModeLayout";
            this.remoteModeLayout.RowCount = 2;
            this.remoteModeLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.remoteModeLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.remoteModeLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.remoteModeLayout.Size = new System.Drawing.Size(153, 52);
            this.remoteModeLayout.TabIndex = 2;
            // 
            // remoteModeLbl
            // 
            this.remoteModeLbl.AutoSize = true;
            this.remoteModeLbl.Dock = System.Windows.Forms.DockStyle.Right;
            this.remoteModeLbl.Location = new System.Drawing.Point(3, 0);
            this.remoteModeLbl.Name = "remoteModeLbl";
            this.remoteModeLayout.SetRowSpan(this.remoteModeLbl, 2);
            this.remoteModeLbl.Size = new System.Drawing.Size(77, 52);
            this.remoteModeLbl.TabIndex = 35;
            this.remoteModeLbl.Text = "Remote Mode:";
            this.remoteModeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // remoteModeBtn0
            // 
            this.remoteModeBtn0.AutoSize = true;
            this.remoteModeBtn0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.remoteModeBtn0.Location = new System.Drawing.Point(86, 3);
            this.remoteModeBtn0.Name = "remoteModeBtn0";
            this.remoteModeBtn0.Size = new System.Drawing.Size(64, 20);
            this.remoteModeBtn0.TabIndex = 36;
            this.remoteModeBtn0.TabStop = true;
            this.remoteModeBtn0.Text = "Program";
            this.remoteModeBtn0.UseVisualStyleBackColor = true;
            this.remoteModeBtn0.Click += new System.EventHandler(this.RemoteModeBtn_Click);
            // 
            // remoteModeBtn1
            // 
            this.remoteModeBtn1.AutoSize = true;
            this.remoteModeBtn1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.remoteModeBtn1.Location = new System.Drawing.Point(86, 29);
            this.remoteModeBtn1.Name = "remoteModeBtn1";
            this.remoteModeBtn1.Size = new System.Drawing.Size(64, 20);
            this.remoteModeBtn1.TabIndex = 37;
            this.remoteModeBtn1.TabStop = true;
            this.remoteModeBtn1.Text = "Run";
            this.remoteModeBtn1.UseVisualStyleBackColor = true;
            this.remoteModeBtn1.Click += new System.EventHandler(this.RemoteModeBtn_Click);
            // 
            // majorFaultValueLbl
            // 
            this.majorFaultValueLbl.AutoSize = true;
            this.majorFaultValueLbl.Dock = System.Windows.Forms.DockStyle.Left;
            this.majorFaultValueLbl.Location = new System.Drawing.Point(96, 0);
            this.majorFaultValueLbl.Name = "majorFaultValueLbl";
            this.majorFaultValueLbl.Size = new System.Drawing.Size(16, 26);
            this.majorFaultValueLbl.TabIndex = 33;
            this.majorFaultValueLbl.Text = "---";
            this.majorFaultValueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // controllerModeValueLbl
            // 
            this.controllerModeValueLbl.AutoSize = true;
            this.controllerModeValueLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controllerModeValueLbl.Location = new System.Drawing.Point(96, 26);
            this.controllerModeValueLbl.Name = "controllerModeValueLbl";
            this.controllerModeValueLbl.Size = new System.Drawing.Size(92, 26);
            this.controllerModeValueLbl.TabIndex = 34;
            this.controllerModeValueLbl.Text = "Program (Remote)";
            this.controllerModeValueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // connectDisconnectLayout
            // 
            this.connectDisconnectLayout.AutoSize = true;
            this.connectDisconnectLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.connectDisconnectLayout.ColumnCount = 3;
            this.connectDisconnectLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.connectDisconnectLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.connectDisconnectLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.connectDisconnectLayout.Controls.Add(this.connectDisconnectBtn, 0, 1);
            this.connectDisconnectLayout.Controls.Add(this.onlineStateLbl, 1, 1);
            this.connectDisconnectLayout.Controls.Add(this.currLinkTypeLbl, 2, 1);
            this.connectDisconnectLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectDisconnectLayout.Location = new System.Drawing.Point(292, 3);
            this.connectDisconnectLayout.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.connectDisconnectLayout.Name = "connectDisconnectLayout";
            this.connectDisconnectLayout.RowCount = 3;
            this.connectDisconnectLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.connectDisconnectLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.connectDisconnectLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.connectDisconnectLayout.Size = new System.Drawing.Size(203, 46);
            this.connectDisconnectLayout.TabIndex = 32;
            // 
            // onlineStateLbl
            // 
            this.onlineStateLbl.AutoSize = true;
            this.onlineStateLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.onlineStateLbl.Location = new System.Drawing.Point(82, 0);
            this.onlineStateLbl.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.onlineStateLbl.Name = "onlineStateLbl";
            this.onlineStateLbl.Size = new System.Drawing.Size(73, 45);
            this.onlineStateLbl.TabIndex = 28;
            this.onlineStateLbl.Text = "Disconnected";
            this.onlineStateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // currLinkTypeLbl
            // 
            this.currLinkTypeLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.currLinkTypeLbl.Location = new System.Drawing.Point(155, 0);
            this.currLinkTypeLbl.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.currLinkTypeLbl.Name = "currLinkTypeLbl";
            this.currLinkTypeLbl.Size = new System.Drawing.Size(45, 45);
            this.currLinkTypeLbl.TabIndex = 29;
            this.currLinkTypeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.currLinkTypeLbl.Visible = false;
            // 
            // majorFaultMgr
            // 
            this.majorFaultMgr.InvalidBackColor = System.Drawing.Color.Empty;
            this.majorFaultMgr.Label = this.majorFaultLbl;
            this.majorFaultMgr.PostProcessDisplay = null;
            this.majorFaultMgr.PropDesc = null;
            this.majorFaultMgr.ValueLabel = this.majorFaultValueLbl;
            // 
            // controllerModeMgr
            // 
            this.controllerModeMgr.InvalidBackColor = System.Drawing.Color.Empty;
            this.controllerModeMgr.Label = this.controllerModeLbl;
            this.controllerModeMgr.PostProcessDisplay = null;
            this.controllerModeMgr.PropDesc = null;
            this.controllerModeMgr.ValueLabel = this.controllerModeValueLbl;
            // 
            // statusPnl
            // 
            this.statusPnl.AutoSize = true;
            this.statusPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.statusPnl.Controls.Add(this.modeFaultLayout);
            this.statusPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusPnl.Location = new System.Drawing.Point(204, 0);
            this.statusPnl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.statusPnl.Name = "statusPnl";
            this.statusPnl.Size = new System.Drawing.Size(191, 52);
            this.statusPnl.TabIndex = 32;
            // 
            // modeFaultLayout
            // 
            this.modeFaultLayout.AutoSize = true;
            this.modeFaultLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.modeFaultLayout.BackColor = System.Drawing.Color.Transparent;
            this.modeFaultLayout.ColumnCount = 2;
            this.modeFaultLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.modeFaultLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.modeFaultLayout.Controls.Add(this.majorFaultLbl, 0, 0);
            this.modeFaultLayout.Controls.Add(this.majorFaultValueLbl, 1, 0);
            this.modeFaultLayout.Controls.Add(this.controllerModeLbl, 0, 1);
            this.modeFaultLayout.Controls.Add(this.controllerModeValueLbl, 1, 1);
            this.modeFaultLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modeFaultLayout.Location = new System.Drawing.Point(0, 0);
            this.modeFaultLayout.Name = "modeFaultLayout";
            this.modeFaultLayout.RowCount = 2;
            this.modeFaultLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.modeFaultLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.modeFaultLayout.Size = new System.Drawing.Size(191, 52);
            this.modeFaultLayout.TabIndex = 0;
            // 
            // commsLayout
            // 
            this.commsLayout.AutoSize = true;
            this.commsLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.commsLayout.ColumnCount = 6;
            this.commsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.commsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.commsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.commsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.commsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.commsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.commsLayout.Controls.Add(this.titleLayout, 0, 0);
            this.commsLayout.Controls.Add(this.remoteModeLayout, 2, 0);
            this.commsLayout.Controls.Add(this.statusPnl, 3, 0);
            this.commsLayout.Controls.Add(this.connectDisconnectLayout, 5, 0);
            this.commsLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.commsLayout.Location = new System.Drawing.Point(0, 0);
            this.commsLayout.Name = "commsLayout";
            this.commsLayout.RowCount = 1;
            this.commsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.commsLayout.Size = new System.Drawing.Size(497, 52);
            this.commsLayout.TabIndex = 32;
            // 
            // onlineStateMgr
            // 
            this.onlineStateMgr.InvalidBackColor = System.Drawing.Color.Empty;
            this.onlineStateMgr.Label = null;
            this.onlineStateMgr.PostProcessDisplay = null;
            this.onlineStateMgr.PropDesc = null;
            this.onlineStateMgr.ValueLabel = this.onlineStateLbl;
            // 
            // targetMgr
            // 
            this.targetMgr.InvalidBackColor = System.Drawing.Color.Empty;
            this.targetMgr.Label = null;
            this.targetMgr.PostProcessDisplay = null;
            this.targetMgr.PropDesc = null;
            this.targetMgr.ValueLabel = null;
            // 
            // Micro800ConfigToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.commsLayout);
            this.Controls.Add(this.toolStripLayout);
            this.Name = "Micro800ConfigToolbar";
            this.Size = new System.Drawing.Size(497, 95);
            this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.actionsTs.ResumeLayout(false);
            this.actionsTs.PerformLayout();
            this.diagnosticsContextMenuStrip.ResumeLayout(false);
            this.secureContextMenuStrip.ResumeLayout(false);
            this.toolStripLayout.ResumeLayout(false);
            this.toolStripLayout.PerformLayout();
            this.helpTs.ResumeLayout(false);
            this.helpTs.PerformLayout();
            this.windowsTs.ResumeLayout(false);
            this.windowsTs.PerformLayout();
            this.titleLayout.ResumeLayout(false);
            this.remoteModeLayout.ResumeLayout(false);
            this.remoteModeLayout.PerformLayout();
            this.connectDisconnectLayout.ResumeLayout(false);
            this.connectDisconnectLayout.PerformLayout();
            this.statusPnl.ResumeLayout(false);
            this.statusPnl.PerformLayout();
            this.modeFaultLayout.ResumeLayout(false);
            this.modeFaultLayout.PerformLayout();
            this.commsLayout.ResumeLayout(false);
            this.commsLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel toolStripLayout;
        private System.Windows.Forms.ToolStrip actionsTs;
        private SELDALOR.UI.Framework.BindableToolStripButton downloadTsBtn;
        private SELDALOR.UI.Framework.BindableToolStripButton uploadTsBtn;
        private System.Windows.Forms.TableLayoutPanel titleLayout;
        private System.Windows.Forms.Label controllerLbl;
        private System.Windows.Forms.Label titleLbl;
        private System.Windows.Forms.Label majorFaultLbl;
        private System.Windows.Forms.Label controllerModeLbl;
        private System.Windows.Forms.TableLayoutPanel connectDisconnectLayout;
        private System.Windows.Forms.Button connectDisconnectBtn;
        private System.Windows.Forms.Label majorFaultValueLbl;
        private System.Windows.Forms.Label controllerModeValueLbl;
        private SELDALOR.UI.Framework.LabeledLabelMgr majorFaultMgr;
        private SELDALOR.UI.Framework.LabeledLabelMgr controllerModeMgr;
        private System.Windows.Forms.Label remoteModeLbl;
        private System.Windows.Forms.RadioButton remoteModeBtn0;
        private System.Windows.Forms.RadioButton remoteModeBtn1;
        private System.Windows.Forms.TableLayoutPanel remoteModeLayout;
        private System.Windows.Forms.Panel statusPnl;
        private System.Windows.Forms.TableLayoutPanel modeFaultLayout;
        private System.Windows.Forms.TableLayoutPanel commsLayout;
        private System.Windows.Forms.Label onlineStateLbl;
        private SELDALOR.UI.Framework.LabeledLabelMgr onlineStateMgr;
        private System.Windows.Forms.ToolStrip helpTs;
        private SELDALOR.UI.Framework.BindableToolStripButton manualsTsBtn;
        private SELDALOR.UI.Framework.BindableToolStripButton helpTsBtn;
        private System.Windows.Forms.ToolStrip windowsTs;
        private SELDALOR.UI.Framework.BindableToolStripButton variablesTsBtn;
        private SELDALOR.UI.Framework.BindableToolStripButton programTsBtn;
        private SELDALOR.UI.Framework.LabeledLabelMgr targetMgr;
        private SELDALOR.UI.Framework.BindableToolStripDropDownButton diagnosticsTsBtn;
        private SELDALOR.UI.Framework.BindableToolStripDropDownButton secureTsBtn;
        private System.Windows.Forms.ContextMenuStrip diagnosticsContextMenuStrip;
        private System.Windows.Forms.ContextMenuStrip secureContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem setPwdMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePwdMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearPwdMenuItem;
        private System.Windows.Forms.ToolStripMenuItem communicationAccessMenuItem;
        private System.Windows.Forms.Label currLinkTypeLbl;
        private System.Windows.Forms.ToolStripButton monitorTsBtn;
        private System.Windows.Forms.ToolStripMenuItem networkDiagnosticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controllerDiagnosticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem faultDiagnosticToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
