namespace JALROTIX.PVcScreenEditorPackage
{
	partial class ScreenDevice
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenDevice));
			this.contextMenuScreen = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuScreenPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuScreenSetAsStartup = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuScreenShowGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuScreenZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.menuScreenZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuScreenProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuDeviceCut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDeviceCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDeviceDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuAddToLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDeviceBringToFront = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDeviceSendToBack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDeviceProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuScreen.SuspendLayout();
			this.contextMenuDevice.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuScreen
			// 
			this.contextMenuScreen.AccessibleDescription = null;
			this.contextMenuScreen.AccessibleName = null;
			resources.ApplyResources(this.contextMenuScreen, "contextMenuScreen");
			this.contextMenuScreen.BackgroundImage = null;
			this.contextMenuScreen.Font = null;
			this.contextMenuScreen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuScreenPaste,
			this.toolStripSeparator1,
			this.menuScreenSetAsStartup,
			this.toolStripSeparator6,
			this.menuScreenShowGrid,
			this.toolStripSeparator5,
			this.menuScreenZoomIn,
			this.menuScreenZoomOut,
			this.toolStripSeparator3,
			this.menuScreenProperties});
			this.contextMenuScreen.Name = "contextMenuScreen";
			this.contextMenuScreen.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuScreen_Opening);
			// 
			// menuScreenPaste
			// 
			this.menuScreenPaste.AccessibleDescription = null;
			this.menuScreenPaste.AccessibleName = null;
			resources.ApplyResources(this.menuScreenPaste, "menuScreenPaste");
			this.menuScreenPaste.BackgroundImage = null;
			this.menuScreenPaste.Name = "menuScreenPaste";
			this.menuScreenPaste.ShortcutKeyDisplayString = null;
			this.menuScreenPaste.Click += new System.EventHandler(this.menuScreenPaste_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AccessibleDescription = null;
			this.toolStripSeparator1.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// menuScreenSetAsStartup
			// 
			this.menuScreenSetAsStartup.AccessibleDescription = null;
			this.menuScreenSetAsStartup.AccessibleName = null;
			resources.ApplyResources(this.menuScreenSetAsStartup, "menuScreenSetAsStartup");
			this.menuScreenSetAsStartup.BackgroundImage = null;
			this.menuScreenSetAsStartup.Name = "menuScreenSetAsStartup";
			this.menuScreenSetAsStartup.ShortcutKeyDisplayString = null;
			this.menuScreenSetAsStartup.Click += new System.EventHandler(this.menuScreenSetAsStartup_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.AccessibleDescription = null;
			this.toolStripSeparator6.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// menuScreenShowGrid
			// 
			this.menuScreenShowGrid.AccessibleDescription = null;
			this.menuScreenShowGrid.AccessibleName = null;
			resources.ApplyResources(this.menuScreenShowGrid, "menuScreenShowGrid");
			this.menuScreenShowGrid.BackgroundImage = null;
			this.menuScreenShowGrid.Name = "menuScreenShowGrid";
			this.menuScreenShowGrid.ShortcutKeyDisplayString = null;
			this.menuScreenShowGrid.Click += new System.EventHandler(this.menuScreenShowGrid_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.AccessibleDescription = null;
			this.toolStripSeparator5.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// menuScreenZoomIn
			// 
			this.menuScreenZoomIn.AccessibleDescription = null;
			this.menuScreenZoomIn.AccessibleName = null;
			resources.ApplyResources(this.menuScreenZoomIn, "menuScreenZoomIn");
			this.menuScreenZoomIn.BackgroundImage = null;
			this.menuScreenZoomIn.Name = "menuScreenZoomIn";
			this.menuScreenZoomIn.ShortcutKeyDisplayString = null;
			this.menuScreenZoomIn.Click += new System.EventHandler(this.menuScreenZoomIn_Click);
			// 
			// menuScreenZoomOut
			// 
			this.menuScreenZoomOut.AccessibleDescription = null;
			this.menuScreenZoomOut.AccessibleName = null;
			resources.ApplyResources(this.menuScreenZoomOut, "menuScreenZoomOut");
			this.menuScreenZoomOut.BackgroundImage = null;
			this.menuScreenZoomOut.Name = "menuScreenZoomOut";
			this.menuScreenZoomOut.ShortcutKeyDisplayString = null;
			this.menuScreenZoomOut.Click += new System.EventHandler(this.menuScreenZoomOut_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.AccessibleDescription = null;
			this.toolStripSeparator3.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// menuScreenProperties
			// 
			this.menuScreenProperties.AccessibleDescription = null;
			this.menuScreenProperties.AccessibleName = null;
			resources.ApplyResources(this.menuScreenProperties, "menuScreenProperties");
			this.menuScreenProperties.BackgroundImage = null;
			this.menuScreenProperties.Name = "menuScreenProperties";
			this.menuScreenProperties.ShortcutKeyDisplayString = null;
			this.menuScreenProperties.Click += new System.EventHandler(this.menuScreenProperties_Click);
			// 
			// contextMenuDevice
			// 
			this.contextMenuDevice.AccessibleDescription = null;
			this.contextMenuDevice.AccessibleName = null;
			resources.ApplyResources(this.contextMenuDevice, "contextMenuDevice");
			this.contextMenuDevice.BackgroundImage = null;
			this.contextMenuDevice.Font = null;
			this.contextMenuDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuDeviceCut,
			this.menuDeviceCopy,
			this.toolStripSeparator2,
			this.menuDeviceDelete,
			this.toolStripSeparator7,
			this.menuAddToLibrary,
			this.toolStripSeparator8,
			this.menuDeviceBringToFront,
			this.menuDeviceSendToBack,
			this.toolStripSeparator4,
			this.menuDeviceProperties});
			this.contextMenuDevice.Name = "contextMenuScreen";
			this.contextMenuDevice.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuDevice_Opening);
			// 
			// menuDeviceCut
			// 
			this.menuDeviceCut.AccessibleDescription = null;
			this.menuDeviceCut.AccessibleName = null;
			resources.ApplyResources(this.menuDeviceCut, "menuDeviceCut");
			this.menuDeviceCut.BackgroundImage = null;
			this.menuDeviceCut.Name = "menuDeviceCut";
			this.menuDeviceCut.ShortcutKeyDisplayString = null;
			this.menuDeviceCut.Click += new System.EventHandler(this.menuDeviceCut_Click);
			// 
			// menuDeviceCopy
			// 
			this.menuDeviceCopy.AccessibleDescription = null;
			this.menuDeviceCopy.AccessibleName = null;
			resources.ApplyResources(this.menuDeviceCopy, "menuDeviceCopy");
			this.menuDeviceCopy.BackgroundImage = null;
			this.menuDeviceCopy.Name = "menuDeviceCopy";
			this.menuDeviceCopy.ShortcutKeyDisplayString = null;
			this.menuDeviceCopy.Click += new System.EventHandler(this.menuDeviceCopy_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AccessibleDescription = null;
			this.toolStripSeparator2.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// menuDeviceDelete
			// 
			this.menuDeviceDelete.AccessibleDescription = null;
			this.menuDeviceDelete.AccessibleName = null;
			resources.ApplyResources(this.menuDeviceDelete, "menuDeviceDelete");
			this.menuDeviceDelete.BackgroundImage = null;
			this.menuDeviceDelete.Name = "menuDeviceDelete";
			this.menuDeviceDelete.ShortcutKeyDisplayString = null;
			this.menuDeviceDelete.Click += new System.EventHandler(this.menuDeviceDelete_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.AccessibleDescription = null;
			this.toolStripSeparator7.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			// 
			// menuAddToLibrary
			// 
			this.menuAddToLibrary.AccessibleDescription = null;
			this.menuAddToLibrary.AccessibleName = null;
			resources.ApplyResources(this.menuAddToLibrary, "menuAddToLibrary");
			this.menuAddToLibrary.BackgroundImage = null;
			this.menuAddToLibrary.Name = "menuAddToLibrary";
			this.menuAddToLibrary.ShortcutKeyDisplayString = null;
			this.menuAddToLibrary.Click += new System.EventHandler(this.menuAddToLibrary_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.AccessibleDescription = null;
			this.toolStripSeparator8.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			// 
			// menuDeviceBringToFront
			// 
			this.menuDeviceBringToFront.AccessibleDescription = null;
			this.menuDeviceBringToFront.AccessibleName = null;
			resources.ApplyResources(this.menuDeviceBringToFront, "menuDeviceBringToFront");
			this.menuDeviceBringToFront.BackgroundImage = null;
			this.menuDeviceBringToFront.Name = "menuDeviceBringToFront";
			this.menuDeviceBringToFront.ShortcutKeyDisplayString = null;
			this.menuDeviceBringToFront.Click += new System.EventHandler(this.menuDeviceBringToFront_Click);
			// 
			// menuDeviceSendToBack
			// 
			this.menuDeviceSendToBack.AccessibleDescription = null;
			this.menuDeviceSendToBack.AccessibleName = null;
			resources.ApplyResources(this.menuDeviceSendToBack, "menuDeviceSendToBack");
			this.menuDeviceSendToBack.BackgroundImage = null;
			this.menuDeviceSendToBack.Name = "menuDeviceSendToBack";
			this.menuDeviceSendToBack.ShortcutKeyDisplayString = null;
			this.menuDeviceSendToBack.Click += new System.EventHandler(this.menuDeviceSendToBack_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.AccessibleDescription = null;
			this.toolStripSeparator4.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// menuDeviceProperties
			// 
			this.menuDeviceProperties.AccessibleDescription = null;
			this.menuDeviceProperties.AccessibleName = null;
			resources.ApplyResources(this.menuDeviceProperties, "menuDeviceProperties");
			this.menuDeviceProperties.BackgroundImage = null;
			this.menuDeviceProperties.Name = "menuDeviceProperties";
			this.menuDeviceProperties.ShortcutKeyDisplayString = null;
			this.menuDeviceProperties.Click += new System.EventHandler(this.menuDeviceProperties_Click);
			// 
			// ScreenDevice
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = null;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Font = null;
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "ScreenDevice";
			this.contextMenuScreen.ResumeLayout(false);
			this.contextMenuDevice.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ContextMenuStrip contextMenuScreen;
		private System.Windows.Forms.ToolStripMenuItem menuScreenProperties;
		private System.Windows.Forms.ContextMenuStrip contextMenuDevice;
		private System.Windows.Forms.ToolStripMenuItem menuDeviceCut;
		private System.Windows.Forms.ToolStripMenuItem menuDeviceCopy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuDeviceProperties;
		private System.Windows.Forms.ToolStripMenuItem menuScreenPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuScreenSetAsStartup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem menuDeviceDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem menuScreenShowGrid;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem menuScreenZoomIn;
		private System.Windows.Forms.ToolStripMenuItem menuScreenZoomOut;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem menuDeviceBringToFront;
		private System.Windows.Forms.ToolStripMenuItem menuDeviceSendToBack;
		private System.Windows.Forms.ToolStripMenuItem menuAddToLibrary;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
	}
}
